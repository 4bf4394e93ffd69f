using System;
using System.Collections.Generic;

namespace Prisaro.Type.Customization
{
	public class TextureInfos : IComparable<TextureInfos>
	{
		private uint _uId;
		private List<TextureChunk> _textureChunks;

		public TextureInfos(uint uId, string name, List<TextureChunk> textureChunks)
		{
			_uId = uId;
			_textureChunks = textureChunks;
		}

		public uint uId
		{
			get { return _uId; }
		}

		public List<TextureChunk> textureChunks
		{
			get { return _textureChunks; }
		}

		public int CompareTo(TextureInfos other)
		{
			return other == null ? 1 : _uId.CompareTo(other._uId);
		}
	}
}
