using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Type.Customization
{
	public class TextureChunk
	{
		private string _textureFullName;
		private string _assetBundleName;
		private ItemSubCategoryType _targetedChunkCategory;
		private bool _isRamp;
		private Vector2 _textureCoordinates;
		private Vector2 _textureSize;

		public TextureChunk(string textureFullName, string assetBundleName, ItemSubCategoryType targetedChunkCategory, bool isRamp, Vector2 textureCoordinates, Vector2 textureSize)
		{
			_textureFullName = textureFullName;
			_assetBundleName = assetBundleName;
			_targetedChunkCategory = targetedChunkCategory;
			_isRamp = isRamp;
			_textureCoordinates = textureCoordinates;
			_textureSize = textureSize;
		}

		public string textureFullName
		{
			get { return _textureFullName; }
		}

		public string assetBundleName
		{
			get { return _assetBundleName; }
		}

		public ItemSubCategoryType targetedChunkCategory
		{
			get { return _targetedChunkCategory; }
		}

		public bool isRamp
		{
			get { return _isRamp; }
		}

		public Vector2 textureCoordinates
		{
			get { return _textureCoordinates; }
			set { _textureCoordinates = value; }
		}

		public Vector2 textureSize
		{
			get { return _textureSize; }
			set { _textureSize = value; }
		}
	}
}
