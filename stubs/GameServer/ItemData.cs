// Stand-in for the game's server (not its code): an item of the game's database.
namespace GameServer
{
	/// <summary>An item the server knows: whose gear it is, the set it belongs to (0: none), its main category.</summary>
	public class ItemData
	{
		public ItemOwner owner;
		public int setId;
		/// <summary>The item's main category, as the client numbers them (ItemMainCategoryType; 0: none).</summary>
		public int mainCategory;

		public ItemData(ItemOwner owner, int setId)
		{
			this.owner = owner;
			this.setId = setId;
		}
	}
}
