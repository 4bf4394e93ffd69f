// Stand-in for the game's server (not its code): an item of the game's database.
namespace GameServer
{
	public class ItemData
	{
		public ItemOwner owner;
		public int setId;
		public int mainCategory;
		public int subCategory;
		public int softPrice;
		public int hardPrice;
		public bool defaultItem;

		public ItemData(ItemOwner owner, int setId)
		{
			this.owner = owner;
			this.setId = setId;
		}
	}
}
