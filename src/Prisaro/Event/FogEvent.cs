/*
 * Event that carries one set of fog parameters, in a public field, under the SET_FOG_PARAMETERS
 * id.
 */
using Ownion.Event;

using Prisaro.Asset;

namespace Prisaro.Event
{
	public class FogEvent : MVCEvent
	{
		public static readonly int SET_FOG_PARAMETERS = EventIdProvider.GetNextId("FogEvent.SET_FOG_PARAMETERS");

		public FogParameters parameters;

		public FogEvent(int eventId, FogParameters parameters)
			: base(eventId)
		{
			this.parameters = parameters;
		}
	}
}
