namespace Prisaro.Type
{
	public class GiftResponse
	{
		public int giftId;
		public int otherUserId;
	}
}
