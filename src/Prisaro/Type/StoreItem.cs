namespace Prisaro.Type
{
	/// <summary>
	/// An item as the store sells it: its discount (percent), its platform store product identifier when it is
	/// sold for real money, and, in the cyclic shop, whether its slot is unlocked, can be unlocked next, and is
	/// still to be bought.
	/// </summary>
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

		/// <summary>The product identifier on the platform's store; null or empty for an in-game currency item.</summary>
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
