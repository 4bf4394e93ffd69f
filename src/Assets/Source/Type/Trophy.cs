using Prisaro.Type.Enum;

namespace Assets.Source.Type
{
	public class Trophy
	{
		public int actionCount;
		public float value;
		public MetricEnum metric;
		public string name;
		public string description;
		public string metricName;

		public Trophy(int id, int actionCount, float value, MetricEnum metric, string name, string description, string metricName)
		{
			this.actionCount = actionCount;
			this.value = value;
			this.metric = metric;
			this.name = name;
			this.description = description;
			this.metricName = metricName;
		}
	}
}
