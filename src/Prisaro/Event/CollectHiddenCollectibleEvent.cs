/*
 * Internal event that carries a collected hidden collectible and the map it was on, under the
 * COLLECT id; both values are set once in the constructor and only read afterwards.
 */
using Ownion.Event;

using QuestTool.Scenaries;

using Assets.Source.Type.Enum;

namespace Prisaro.Event
{
	internal class CollectHiddenCollectibleEvent : MVCEvent
	{
		private HiddenCollectible _hiddenCollectible;

		private uint _map;

		public HiddenCollectible hiddenCollectible
		{
			get { return _hiddenCollectible; }
		}

		public uint map
		{
			get { return _map; }
		}

		public static readonly int COLLECT = EventIdProvider.GetNextId("CollectHiddenCollectibleEvent.COLLECT");

		public CollectHiddenCollectibleEvent(int eventId, HiddenCollectible hiddenCollectible, uint map)
			: base(eventId)
		{
			_hiddenCollectible = hiddenCollectible;
			_map = map;
		}
	}
}
