namespace Prisaro.Type
{
	public class StoreItem
	{
		private uint _itemId;
		private string _identifier;
		private uint _discount;
		private bool _isAvailable = true;
		private bool _isUnlocked = true;
		private bool _isUnlockable;

		public StoreItem(uint itemId)
		{
			_itemId = itemId;
		}

		public uint itemId
		{
			get { return _itemId; }
		}

		public string identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		public uint discount
		{
			get { return _discount; }
			set { _discount = value; }
		}

		public bool isAvailable
		{
			get { return _isAvailable; }
			set { _isAvailable = value; }
		}

		public bool isUnlocked
		{
			get { return _isUnlocked; }
			set { _isUnlocked = value; }
		}

		public bool isUnlockable
		{
			get { return _isUnlockable; }
			set { _isUnlockable = value; }
		}
	}
}
