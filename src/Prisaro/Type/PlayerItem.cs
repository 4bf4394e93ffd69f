namespace Prisaro.Type
{
	/// <summary>
	/// An item the player owns, and how many of it.
	/// </summary>
	public class PlayerItem
	{
		public uint itemId;
		public int quantity;
	}
}
