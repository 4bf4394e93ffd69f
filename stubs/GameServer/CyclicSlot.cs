// Stand-in for the game's server (not its code): a slot of a player's cyclic shop.
namespace GameServer
{
	/// <summary>An item the cyclic shop offers, and whether it is still to buy.</summary>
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
