/*
 * Loading event that names a map. The tutorial map's name is the default; constructors can replace
 * it with a name looked up in MapModel.MAP_NAMES by MapEnum, or with a raw string.
 */
using Ownion.Event;
using Assets.Source.Type.Enum;
using Prisaro.Model;

namespace Prisaro.Event
{
	public class LoadingEvent : MVCEvent
	{
		public static readonly int LOAD_SCENE = EventIdProvider.GetNextId("LoadingEvent.LOAD_SCENE");

		public static readonly int LOAD_CURRENT_MAP_SCENE = EventIdProvider.GetNextId("LoadingEvent.LOAD_CURRENT_MAP_SCENE");

		public static readonly int LOADING = EventIdProvider.GetNextId("LoadingEvent.LOADING");

		public static readonly int LOADED = EventIdProvider.GetNextId("LoadingEvent.LOADED");

		/// <summary>
		/// This initializer runs before every constructor body, so the two-argument constructors
		/// overwrite this default.
		/// </summary>
		public string mapName = MapModel.MAP_NAMES[MapEnum.TUTORIAL];

		public LoadingEvent(int eventId) : base(eventId)
		{
		}

		public LoadingEvent(int eventId, MapEnum mapId) : base(eventId)
		{
			mapName = MapModel.MAP_NAMES[mapId];
		}
		
		public LoadingEvent(int eventId,string mapName) : base(eventId)
		{
			this.mapName = mapName;
		}
	}
}
