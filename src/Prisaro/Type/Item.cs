namespace Prisaro.Type
{
	/// <summary>
	/// An item of the game: horse and rider gear, consumables.
	/// </summary>
	public class Item
	{
	}
}
