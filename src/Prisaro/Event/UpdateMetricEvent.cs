/*
 * Asks for a change to one MetricEnum metric by an int count delta, under the ADD,
 * MODIFY_IF_GREATER and SAVE ids. The constructor takes countDelta before metric, so check the
 * argument order when calling it.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	internal class UpdateMetricEvent : MVCEvent
	{
		private Prisaro.Type.Enum.MetricEnum _metric;
		private int _countDelta;

		public static readonly int ADD = EventIdProvider.GetNextId("UpdateMetricEvent.ADD");
		public static readonly int MODIFY_IF_GREATER = EventIdProvider.GetNextId("UpdateMetricEvent.MODIFY_IF_GREATER");
		public static readonly int SAVE = EventIdProvider.GetNextId("UpdateMetricEvent.SAVE");

		public int countDelta
		{
			get
			{
				return _countDelta;
			}
		}

		public Prisaro.Type.Enum.MetricEnum metric
		{
			get
			{
				return _metric;
			}
		}

		public UpdateMetricEvent(int eventId, int countDelta, Prisaro.Type.Enum.MetricEnum metric) : base(eventId)
		{
			_metric = metric;
			_countDelta = countDelta;
		}
	}
}
