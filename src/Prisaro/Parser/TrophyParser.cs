using Assets.Source.Type;
using Json.Parser;
using Prisaro.Type.Enum;

namespace Prisaro.Parser
{
	/// <summary>
	/// Reads a trophy of the game data.
	/// </summary>
	public class TrophyParser
	{
		private static readonly string NAME = "name";
		private static readonly string DESCRIPTION = "description";
		private static readonly string METRIC = "metric";
		private static readonly string METRIC_NAME = "metric_name";
		private static readonly string ACTION_COUNT = "action_count";
		private static readonly string VALUE = "value";

		public static Trophy Parse(JSON json)
		{
			Trophy trophy = new Trophy();
			trophy.name = json.ToString(NAME);
			trophy.description = json.ToString(DESCRIPTION);
			trophy.metric = (MetricEnum)json.ToInt(METRIC);
			trophy.metricName = json.ToString(METRIC_NAME);
			trophy.actionCount = json.ToInt(ACTION_COUNT);
			trophy.value = json.ToInt(VALUE);
			return trophy;
		}
	}
}
