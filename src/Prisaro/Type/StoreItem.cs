namespace Prisaro.Type
{
	/// <summary>
	/// An item as the store sells it.
	/// </summary>
	public class StoreItem
	{
	}
}
