namespace Prisaro.Type
{
	public class Gift
	{
		public uint id;
		public int senderId;
		public string senderName = string.Empty;
		public uint itemId;
	}
}
