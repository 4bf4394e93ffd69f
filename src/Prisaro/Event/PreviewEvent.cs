using Ownion.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class PreviewEvent : MVCEvent
	{
		public static readonly int CHANGE_PREVIEW_TYPE = EventIdProvider.GetNextId("PreviewEvent.CHANGE_PREVIEW_TYPE");
		public static readonly int CHANGE_NAVIGATION_STATE = EventIdProvider.GetNextId("PreviewEvent.CHANGE_NAVIGATION_STATE");
		public static readonly int CHANGE_ROTATION_STATE = EventIdProvider.GetNextId("PreviewEvent.CHANGE_ROTATION_STATE");
		public static readonly int CLEAN_PREVIEWED_ITEMS = EventIdProvider.GetNextId("PreviewEvent.CLEAN_PREVIEWED_ITEMS");

		public PreviewEnum previewType;
		public bool previewState;
		public ApplicationState applicationState;
		public bool triggerSignal;

		public PreviewEvent(int eventId, PreviewEnum previewType) : base(eventId)
		{
			this.previewType = previewType;
		}

		public PreviewEvent(int eventId, ApplicationState applicationState, bool triggerSignal) : base(eventId)
		{
			this.applicationState = applicationState;
			this.triggerSignal = triggerSignal;
		}
	}
}
