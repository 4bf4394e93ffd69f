/*
 * Holds the integer ids of application-level events, each obtained from EventIdProvider.GetNextId
 * during static initialization of the class. Controllers compare evt.id against fields like these.
 * The values are assigned at run time rather than written as constants, so code should always
 * refer to the fields and not to numbers.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class ApplicationEvent
	{
		/// <summary>
		/// Launch again the game
		/// </summary>
		public static readonly int START = EventIdProvider.GetNextId("ApplicationEvent.START");

		/// <summary>
		/// Stop the game (quit)
		/// </summary>
		public static readonly int STOP = EventIdProvider.GetNextId("ApplicationEvent.STOP");

		public static readonly int FOCUS_CHANGED = EventIdProvider.GetNextId("ApplicationEvent.FOCUS_CHANGED");

		public static readonly int SCREEN_CHANGED = EventIdProvider.GetNextId("ApplicationEvent.SCREEN_CHANGED");

		public static readonly int LOAD_SCENE = EventIdProvider.GetNextId("ApplicationEvent.LOAD_SCENE");
		
		public static readonly int UNLOAD_SCENE = EventIdProvider.GetNextId("ApplicationEvent.UNLOAD_SCENE");

		/// <summary>
		/// Unlike the other fields, this id is registered under the name "SetSceneId", without the
		/// ApplicationEvent prefix.
		/// </summary>
		public static readonly int SET_SCENE_ID = EventIdProvider.GetNextId("SetSceneId");

		/// <summary>
		/// Registered as "ApplicationEvent.INIT_APP", which is shorter than the field name.
		/// </summary>
		public static readonly int INIT_APPLICATION = EventIdProvider.GetNextId("ApplicationEvent.INIT_APP");

		public static readonly int CHANGE_STATE = EventIdProvider.GetNextId("ApplicationEvent.CHANGE_STATE");

		public static readonly int SHOW_TUTORIAL = EventIdProvider.GetNextId("ApplicationEvent.SHOW_TUTORIAL");

		public static readonly int COMMON_DATA_ARE_SET = EventIdProvider.GetNextId("ApplicationEvent.COMMON_DATA_ARE_SET");

		/// <summary>
		/// The registration name keeps the same spelling as the field, so both change together if
		/// either is renamed.
		/// </summary>
		public static readonly int SYNCHRONYZE_AT_START = EventIdProvider.GetNextId("ApplicationEvent.SYNCHRONYZE_AT_START");

		public static readonly int SYNCHRONYZE_MAP = EventIdProvider.GetNextId("ApplicationEvent.SYNCHRONYZE_MAP");

		public static readonly int SET_PLAYER_VISITING_ID = EventIdProvider.GetNextId("ApplicationEvent.SET_PLAYER_VISITING_ID");

		public static readonly int INITIALIZE_URL = EventIdProvider.GetNextId("ApplicationEvent.INITIALIZE_URL");

		public static readonly int CHECK_DUPLICATED_ITEMS = EventIdProvider.GetNextId("ApplicationEvent.CHECK_DUPLICATED_ITEMS");		

		public static readonly int DEBUG_LOG = EventIdProvider.GetNextId("ApplicationEvent.DEBUG_LOG");

		public static readonly int RESET_GAME_DATA = EventIdProvider.GetNextId("ApplicationEvent.RESET_GAME_DATA");

		public static readonly int INIT_SKIP_TIMER = EventIdProvider.GetNextId("ApplicationEvent.INIT_SKIP_TIMER");
	}
}
