/*
 * Carries an array of JSON values under one of two receive ids, one of which is for visiting data.
 * The array can be replaced through the setter after construction.
 */
using Ownion.Event;
using Json.Parser;

namespace Prisaro.Event
{
	// Metric server json is returned in this event.
	internal class MetricEvent : MVCEvent
	{
		private JSON[] _metricJson;

		public static readonly int RECEIVE_JSON = EventIdProvider.GetNextId("MetricEvent.RECEIVE_JSON");
		public static readonly int RECEIVE_VISITING_JSON = EventIdProvider.GetNextId("MetricEvent.RECEIVE_VISITING_JSON");

		public JSON[] metricJson
		{
			get
			{
				return _metricJson;
			}

			set
			{
				_metricJson = value;
			}
		}

		public MetricEvent(int eventId, JSON[] metricJson) : base(eventId)
		{
			_metricJson = metricJson;
		}
	}
}
