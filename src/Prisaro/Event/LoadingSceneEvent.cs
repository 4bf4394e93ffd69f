/*
 * Carries a map name in the same way as LoadingEvent, defaulting to the tutorial map, but uses its
 * own scene-loading ids registered under LoadingSceneEvent names.
 */
using Ownion.Event;
using Assets.Source.Type.Enum;
using Prisaro.Model;

namespace Prisaro.Event
{
	public class LoadingSceneEvent : MVCEvent
	{
		public static readonly int LOAD_SCENE = EventIdProvider.GetNextId("LoadingSceneEvent.LOAD_SCENE");

		public static readonly int LOAD_CURRENT_MAP_SCENE = EventIdProvider.GetNextId("LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE");

		public string mapName = MapModel.MAP_NAMES[MapEnum.TUTORIAL];

		public LoadingSceneEvent(int eventId) : base(eventId)
		{
		}

		public LoadingSceneEvent(int eventId, MapEnum mapId) : base(eventId)
		{
			mapName = MapModel.MAP_NAMES[mapId];
		}
		
		public LoadingSceneEvent(int eventId,string mapName) : base(eventId)
		{
			this.mapName = mapName;
		}
	}
}
