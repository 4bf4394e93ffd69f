namespace Prisaro.Type
{
	public class PlayerItem
	{
		private uint _itemId;
		private int _quantity;

		public PlayerItem(uint itemId, int quantity)
		{
			_itemId = itemId;
			_quantity = quantity;
		}

		public uint itemId
		{
			get { return _itemId; }
		}

		public int quantity
		{
			get { return _quantity; }
		}
	}
}
