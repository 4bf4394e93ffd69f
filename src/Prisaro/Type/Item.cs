using System;
using System.Collections.Generic;
using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	public class Item : IComparable<Item>
	{
		private uint _uniqueId;
		private string _localizedNameId;
		private string _translationFile;
		private ItemMainCategoryType _mainCategory;
		private ItemSubCategoryType _subCategory;
		private bool _defaultItem;
		private int _setId = -1;
		private Price _price;
		private string[] _thumbnailNames;
		private int[] _meshInfosIds;
		private int[] _textureInfosIds;
		private int[] _materialInfosIds;
		private List<ColorVariant> _colorVariants;

		public Item(uint uniqueId)
		{
			_uniqueId = uniqueId;
		}

		public uint uniqueId
		{
			get { return _uniqueId; }
		}

		public string localizedNameId
		{
			get { return _localizedNameId; }
			set { _localizedNameId = value; }
		}

		public string translationFile
		{
			get { return _translationFile; }
			set { _translationFile = value; }
		}

		public ItemMainCategoryType mainCategory
		{
			get { return _mainCategory; }
			set { _mainCategory = value; }
		}

		public ItemSubCategoryType subCategory
		{
			get { return _subCategory; }
			set { _subCategory = value; }
		}

		public bool defaultItem
		{
			get { return _defaultItem; }
			set { _defaultItem = value; }
		}

		public int setId
		{
			get { return _setId; }
			set { _setId = value; }
		}

		public Price price
		{
			get { return _price; }
			set { _price = value; }
		}

		public string[] thumbnailNames
		{
			get { return _thumbnailNames; }
			set { _thumbnailNames = value; }
		}

		public int[] meshInfosIds
		{
			get { return _meshInfosIds; }
			set { _meshInfosIds = value; }
		}

		public int[] textureInfosIds
		{
			get { return _textureInfosIds; }
			set { _textureInfosIds = value; }
		}

		public int[] materialInfosIds
		{
			get { return _materialInfosIds; }
			set { _materialInfosIds = value; }
		}

		public List<ColorVariant> colorVariants
		{
			get { return _colorVariants; }
			set { _colorVariants = value; }
		}

		public int CompareTo(Item other)
		{
			if (other == null)
			{
				return 1;
			}
			return _uniqueId.CompareTo(other._uniqueId);
		}
	}
}
