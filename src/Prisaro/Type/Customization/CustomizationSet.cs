using System.Collections.Generic;

namespace Prisaro.Type.Customization
{
	public class CustomizationSet
	{
		private int _uniqueId;
		private List<uint> _itemIds;

		public CustomizationSet(int uniqueId, List<uint> itemIds)
		{
			_uniqueId = uniqueId;
			_itemIds = itemIds;
		}

		public int uniqueId
		{
			get { return _uniqueId; }
		}

		public List<uint> itemIds
		{
			get { return _itemIds; }
		}
	}
}
