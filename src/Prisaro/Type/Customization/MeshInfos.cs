using System;
using System.Collections.Generic;

namespace Prisaro.Type.Customization
{
	public class MeshInfos : IComparable<MeshInfos>
	{
		private uint _uId;
		private List<MeshChunk> _meshChunks;

		public MeshInfos(uint uId, List<MeshChunk> meshChunks)
		{
			_uId = uId;
			_meshChunks = meshChunks;
		}

		public uint uId
		{
			get { return _uId; }
		}

		public List<MeshChunk> meshChunks
		{
			get { return _meshChunks; }
		}

		public int CompareTo(MeshInfos other)
		{
			return other == null ? 1 : _uId.CompareTo(other._uId);
		}
	}
}
