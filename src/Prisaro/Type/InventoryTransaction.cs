namespace Prisaro.Type
{
	/// <summary>
	/// A purchase that changes the inventory and the currencies.
	/// </summary>
	public class InventoryTransaction
	{
	}
}
