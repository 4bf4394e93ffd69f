// Stand-in for the game's server (not its code): a gift in a player's gift box.
namespace GameServer
{
	/// <summary>
	/// A gift waiting in a player's gift box: its id, who sent it (id and name) and the item.
	/// </summary>
	public class Gift
	{
		public int id;
		public int senderId;
		public string senderName;
		public uint itemId;
	}
}
