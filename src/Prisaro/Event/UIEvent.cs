using Ownion.Event;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class UIEvent : MVCEvent
	{
		public static readonly int PLAY_ANIMATED_UI = EventIdProvider.GetNextId("UIEvent.PLAY_ANIMATED_UI");

		private AnimatedUIEnum _target;

		public UIEvent(int eventId, AnimatedUIEnum target) : base(eventId)
		{
			_target = target;
		}

		public AnimatedUIEnum target
		{
			get { return _target; }
		}
	}
}
