using Prisaro.Type.Enum;

namespace Assets.Source.Type
{
	/// <summary>
	/// An achievement: a metric to raise through three levels, each with its requirement, reward and text.
	/// </summary>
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
