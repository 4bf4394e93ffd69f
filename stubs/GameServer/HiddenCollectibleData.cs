// Stand-in for the game's server (not its code): a hidden collectible of the client's shipped data, its map and the
// loot table that collecting it gives.
namespace GameServer
{
	public class HiddenCollectibleData
	{
		public int map;
		public int lootTableId;

		public HiddenCollectibleData(int map, int lootTableId)
		{
			this.map = map;
			this.lootTableId = lootTableId;
		}
	}
}
