// Stand-in for the game's server (not its code): an item the shop sells.
namespace GameServer
{
	public class ShopItem
	{
		public uint itemId;
		public int softPrice;
		public int hardPrice;
		public uint discount;
		public string identifier;
		public bool cyclic;

		public ShopItem(uint itemId, int softPrice, int hardPrice, uint discount, string identifier, bool cyclic)
		{
			this.itemId = itemId;
			this.softPrice = softPrice;
			this.hardPrice = hardPrice;
			this.discount = discount;
			this.identifier = identifier;
			this.cyclic = cyclic;
		}

		public int softCost
		{
			get { return softPrice * (100 - (int)discount) / 100; }
		}

		public int hardCost
		{
			get { return hardPrice * (100 - (int)discount) / 100; }
		}
	}
}
