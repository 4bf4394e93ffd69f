using System.Collections.Generic;
using Avocadow.Type;
using Prisaro.Helper;

namespace Prisaro.Type
{
	public class ItemPack
	{
		private uint _itemPackId;
		private List<Tuple<uint, uint>> _itemIds = new List<Tuple<uint, uint>>();
		private int _softCurrency;
		private int _hardCurrency;
		private IdentifierWrapper _horseIdWrapper = new IdentifierWrapper();

		public ItemPack(uint itemPackId, List<Tuple<uint, uint>> itemIds, int softCurrency, int hardCurrency, IdentifierWrapper horseIdWrapper)
		{
			_itemPackId = itemPackId;
			_itemIds = itemIds;
			_softCurrency = softCurrency;
			_hardCurrency = hardCurrency;
			_horseIdWrapper = horseIdWrapper;
		}

		public uint itemPackId
		{
			get { return _itemPackId; }
		}

		public List<Tuple<uint, uint>> itemIds
		{
			get { return _itemIds; }
		}

		public int softCurrency
		{
			get { return _softCurrency; }
		}

		public int hardCurrency
		{
			get { return _hardCurrency; }
		}

		public IdentifierWrapper horseIdWrapper
		{
			get { return _horseIdWrapper; }
		}
	}
}
