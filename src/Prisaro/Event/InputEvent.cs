/*
 * Declares event ids for touch input (down, up, update) and for a virtual stick (activate,
 * deactivate, move, move with real position). The class has no payload and does not derive from
 * MVCEvent, so it only groups constants. The ids are fixed in textual order when the class is
 * first initialized.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	public class InputEvent
	{
		public static readonly int TOUCH_DOWN = EventIdProvider.GetNextId (typeof(InputEvent).Name + ".TOUCH_DOWN");
		public static readonly int TOUCH_UP = EventIdProvider.GetNextId (typeof(InputEvent).Name + ".TOUCH_UP");
		public static readonly int TOUCH_UPDATE = EventIdProvider.GetNextId (typeof(InputEvent).Name + ".TOUCH_UPDATE");
		public static readonly int STICK_ACTIVATE = EventIdProvider.GetNextId (typeof(InputEvent).Name + ".STICK_ACTIVATE");
		public static readonly int STICK_DEACTIVATE = EventIdProvider.GetNextId (typeof(InputEvent).Name + ".STICK_DEACTIVATE");
		public static readonly int STICK_MOVE = EventIdProvider.GetNextId (typeof(InputEvent).Name + ".STICK_MOVE");
		public static readonly int STICK_MOVE_REAL_POSITION = EventIdProvider.GetNextId (typeof(InputEvent).Name + ".STICK_MOVE_REAL_POSITION");
	}
}
