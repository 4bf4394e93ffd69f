/*
 * Describes one item id or a list of item ids, together with a SourceType and an int source id,
 * plus on-sale and tutorial flags for some forms. The single-item constructors fill item and leave
 * items null, while the list constructors fill items and leave item at 0. serializedItems and
 * serializedSource turn the list and the source into strings.
 */
using Ownion.Event;
using Prisaro.Type.Enum;
using System.Collections.Generic;

namespace Prisaro.Event
{
	public class PlayerItemEvent : MVCEvent
	{
		private uint _item;
		private List<uint> _items;
		private SourceType _source;
		private int _sourceId;
		private bool _isOnSale;
		private List<bool> _isOnSaleList;
		private bool _isTutorial;

		public PlayerItemEvent(int eventId, List<uint> items, SourceType source, int sourceId = 0) : base(eventId)
		{
			_items = items;
			_source = source;
			_sourceId = sourceId;
		}

		public PlayerItemEvent(int eventId, uint item, SourceType source, int sourceId = 0) : base(eventId)
		{
			_item = item;
			_source = source;
			_sourceId = sourceId;
		}

		public PlayerItemEvent(int eventId, List<uint> items, SourceType source, List<bool> isOnSaleList, int sourceId = 0, bool isTutorial = false) : base(eventId)
		{
			_items = items;
			_source = source;
			_sourceId = sourceId;
			_isOnSaleList = isOnSaleList;
			_isTutorial = isTutorial;
		}

		public PlayerItemEvent(int eventId, uint item, SourceType source, bool isOnSale, int sourceId = 0) : base(eventId)
		{
			_item = item;
			_source = source;
			_sourceId = sourceId;
			_isOnSale = isOnSale;
		}

        public uint item
        {
            get
            {
                return _item;
            }
        }

        public List<uint> items
        {
            get
            {
                return _items;
            }
        }

        public SourceType source
        {
            get
            {
                return _source;
            }
        }

        public int sourceId
        {
            get
            {
                return _sourceId;
            }
        }

        public bool isOnSale
        {
            get
            {
                return _isOnSale;
            }
        }

		/// <summary>
		/// Null unless the list constructor that takes isOnSaleList was used, and nothing ties its
		/// length to that of items.
		/// </summary>
		public List<bool> isOnsaleList
		{
			get
			{
				return _isOnSaleList;
			}
		}

		public bool isTutorial
		{
			get
			{
				return _isTutorial;
			}
		}

		/// <summary>
		/// Builds a bracketed, comma-separated list: items 3, 7 and 12 give "[3,7,12]", and an
		/// empty list gives "[]". The loop appends every id except the last with a trailing comma,
		/// then appends the last one alone. A null items list, as left by the single-item
		/// constructors, throws.
		/// </summary>
		public string serializedItems
		{
			get
			{
				string serializedItems = "[";
				int i = 0;
				for (; i < _items.Count - 1; i++)
				{
					serializedItems += _items[i] + ",";
				}
				if (_items.Count > 0)
				{
					serializedItems += _items[i];
				}
				serializedItems += "]";

				return serializedItems;
			}
		}

		public string serializedSource
		{
			get
			{
				return _source.ToString().ToLower();
			}
		}
	}
}
