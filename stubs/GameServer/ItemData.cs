// Stand-in for the game's server (not its code): an item of the game's database.
namespace GameServer
{
	/// <summary>An item the server knows: whose gear it is and the set it belongs to (0: none).</summary>
	public class ItemData
	{
		public ItemOwner owner;
		public int setId;

		public ItemData(ItemOwner owner, int setId)
		{
			this.owner = owner;
			this.setId = setId;
		}
	}
}
