using Prisaro.Type.Enum;

namespace Assets.Source.Type
{
	public class Achievement
	{
		public int id;
		public MetricEnum metric;
		public string name;
		public string[] description;
		public int[] requirements;
		public int[] rewards;
	}
}
