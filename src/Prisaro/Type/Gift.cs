namespace Prisaro.Type
{
	public class Gift
	{
		public uint id;
		public int senderId;
		public uint itemId;
	}
}
