namespace Prisaro.Type
{
	/// <summary>
	/// A gift sent or taken: the gift's id and the other player's id.
	/// </summary>
	public class GiftResponse
	{
		public int giftId;
		public int otherUserId;
	}
}
