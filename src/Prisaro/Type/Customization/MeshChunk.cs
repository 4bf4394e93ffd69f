namespace Prisaro.Type.Customization
{
	public class MeshChunk
	{
		private string _meshFullName;
		private string _assetBundleName;

		public MeshChunk(string meshFullName, string assetBundleName)
		{
			_meshFullName = meshFullName;
			_assetBundleName = assetBundleName;
		}

		public string meshFullName
		{
			get { return _meshFullName; }
		}

		public string assetBundleName
		{
			get { return _assetBundleName; }
		}
	}
}
