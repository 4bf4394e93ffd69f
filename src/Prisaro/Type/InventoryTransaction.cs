namespace Prisaro.Type
{
	/// <summary>
	/// A purchase that changes the inventory and the currencies: the store's transaction (product), its id, price
	/// and the money's currency code.
	/// </summary>
	public class InventoryTransaction
	{
		public MSDK.msdk_Transaction product;
		public string id;
		public float price;
		public string currency;
	}
}
