namespace Prisaro.Type
{
	public class InventoryTransaction
	{
		private MSDK.msdk_Transaction _product;
		private string _id;
		private float _price;
		private string _currency;

		public InventoryTransaction(MSDK.msdk_Transaction product, string id, float price, string currency)
		{
			_product = product;
			_id = id;
			_price = price;
			_currency = currency;
		}

		public MSDK.msdk_Transaction product
		{
			get { return _product; }
		}

		public string id
		{
			get { return _id; }
		}

		public float price
		{
			get { return _price; }
		}

		public string currency
		{
			get { return _currency; }
		}
	}
}
