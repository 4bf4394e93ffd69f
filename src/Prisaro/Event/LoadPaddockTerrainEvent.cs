/*
 * Event that carries a map id for loading paddock terrain. The id is set once in the constructor
 * and only exposed for reading.
 */
using Ownion.Event;

namespace Prisaro.Event
{
	public class LoadPaddockTerrainEvent : MVCEvent
	{
		public static readonly int LOAD_TERRAIN = EventIdProvider.GetNextId("LoadPaddockTerrainEvent.LOAD_TERRAIN");

		private int _mapId;

		public LoadPaddockTerrainEvent(int eventId, int mapId) : base(eventId)
		{
			_mapId = mapId;
		}

		public int mapId
		{
			get { return _mapId; }
		}
	}
}
