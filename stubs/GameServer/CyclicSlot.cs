// Stand-in for the game's server (not its code): a slot of a player's cyclic shop.
namespace GameServer
{
	public class CyclicSlot
	{
		public uint itemId;
		public bool available = true;

		public CyclicSlot(uint itemId)
		{
			this.itemId = itemId;
		}
	}
}
