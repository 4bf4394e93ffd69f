// Stand-in for the game's server (not its code): a gift in a player's gift box.
namespace GameServer
{
	public class Gift
	{
		public int id;
		public int senderId;
		public string senderName;
		public uint itemId;
	}
}
