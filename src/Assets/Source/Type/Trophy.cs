using Prisaro.Type.Enum;

namespace Assets.Source.Type
{
	/// <summary>
	/// A trophy: won when the player's metric reaches its action count; it is worth value trophy points.
	/// </summary>
	public class Trophy
	{
		public int id;
		public int actionCount;
		public float value;
		public MetricEnum metric;
		public string name;
		public string description;
		public string metricName;

		public Trophy(int id, int actionCount, float value, MetricEnum metric, string name, string description, string metricName)
		{
			this.id = id;
			this.actionCount = actionCount;
			this.value = value;
			this.metric = metric;
			this.name = name;
			this.description = description;
			this.metricName = metricName;
		}
	}
}
