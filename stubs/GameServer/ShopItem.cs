// Stand-in for the game's server (not its code): an item the shop sells, at the price of the shipped item data.
namespace GameServer
{
	public class ShopItem
	{
		public uint itemId;
		public uint discount;
		public string identifier;
		public bool cyclic;

		public ShopItem(uint itemId, uint discount, string identifier, bool cyclic)
		{
			this.itemId = itemId;
			this.discount = discount;
			this.identifier = identifier;
			this.cyclic = cyclic;
		}

		public int Cost(int price)
		{
			return price * (100 - (int)discount) / 100;
		}
	}
}
