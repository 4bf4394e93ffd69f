using System;
using System.Collections.Generic;
using Prisaro.Type.Enum;

namespace Prisaro.Type
{
	/// <summary>
	/// An item of the game: horse and rider gear, consumables, horses and treasures. Its mesh, texture and
	/// material infos are given by rider gender (index 0 men, 1 women; -1 none), as are its two thumbnails.
	/// </summary>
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

		/// <summary>Whether the item is the one worn when no other of its subcategory is.</summary>
		public bool defaultItem
		{
			get { return _defaultItem; }
			set { _defaultItem = value; }
		}

		/// <summary>The set the item belongs to, -1 if none.</summary>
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

		/// <summary>The color variants the item may be worn with (items of the variant subcategory), or null.</summary>
		public List<ColorVariant> colorVariants
		{
			get { return _colorVariants; }
			set { _colorVariants = value; }
		}

		/// <summary>Items compare by their unique id: 0 is the same item.</summary>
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
