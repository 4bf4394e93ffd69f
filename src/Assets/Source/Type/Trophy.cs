using Prisaro.Type.Enum;

namespace Assets.Source.Type
{
	/// <summary>
	/// A trophy: won when the player's metric reaches its action count; it is worth value trophy points.
	/// </summary>
	public class Trophy
	{
		public string name;
		public string description;
		public MetricEnum metric;
		public string metricName;
		public int actionCount;
		public int value;
	}
}
