/*
 * Event carrying one flag, enableFeature, under the ENABLE_LIGHTPROBES_SUPPORT id, saying whether
 * that feature is enabled.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class ShaderEvent : MVCEvent
	{
		public static readonly int ENABLE_LIGHTPROBES_SUPPORT = EventIdProvider.GetNextId("ShaderEvent.ENABLE_LIGHTPROBES_SUPPORT");

		public bool enableFeature;

		public ShaderEvent(int eventId, bool enableFeature)
			: base(eventId)
		{
			this.enableFeature = enableFeature;
		}
	}
}
