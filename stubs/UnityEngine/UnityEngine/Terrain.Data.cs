// Stand-in for the Unity engine (not Unity's code): a terrain's data, its height map's width as set.
namespace UnityEngine
{
	public partial class Terrain
	{
		private TerrainData _terrainData = new TerrainData();

		public TerrainData terrainData
		{
			get { return _terrainData; }
		}
	}
}
