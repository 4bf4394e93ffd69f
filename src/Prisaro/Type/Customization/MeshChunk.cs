using System.Collections.Generic;

namespace Prisaro.Type.Customization
{
	public class MeshChunk
	{
		private string _meshFullName;
		private string _assetBundleName;
		private string _rootName;
		private bool _isSkinned;
		private string _rootBoneName;
		private List<int> _boneIndexes;

		public MeshChunk(string meshFullName, string assetBundleName, string rootName, bool isSkinned, string rootBoneName, List<int> boneIndexes)
		{
			_meshFullName = meshFullName;
			_assetBundleName = assetBundleName;
			_rootName = rootName;
			_isSkinned = isSkinned;
			_rootBoneName = rootBoneName;
			_boneIndexes = boneIndexes;
		}

		public string meshFullName
		{
			get { return _meshFullName; }
		}

		public string assetBundleName
		{
			get { return _assetBundleName; }
		}

		public string rootName
		{
			get { return _rootName; }
		}

		public bool isSkinned
		{
			get { return _isSkinned; }
		}

		public string rootBoneName
		{
			get { return _rootBoneName; }
		}

		public List<int> boneIndexes
		{
			get { return _boneIndexes; }
		}
	}
}
