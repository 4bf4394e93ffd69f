namespace Prisaro.Type
{
	/// <summary>
	/// A gift waiting in the player's gift box: its id, who sent it (id and name) and the item.
	/// </summary>
	public class Gift
	{
		public uint id;
		public int senderId;
		public string senderName = string.Empty;
		public uint itemId;
	}
}
