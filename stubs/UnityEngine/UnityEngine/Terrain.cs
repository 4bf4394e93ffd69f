// Stand-in for the Unity engine (not Unity's code): a terrain. No height map is read here, so the terrain is flat
// at its game object's height.

namespace UnityEngine
{
	public class Terrain : Behaviour
	{
		public float SampleHeight(Vector3 worldPosition)
		{
			return 0f;
		}

		private static Terrain _activeTerrain;

		public static Terrain activeTerrain
		{
			get
			{
				if (_activeTerrain == null)
				{
					_activeTerrain = new GameObject("Terrain").AddComponent<Terrain>();
				}
				return _activeTerrain;
			}
		}

		private TerrainData _terrainData = new TerrainData();

		public TerrainData terrainData
		{
			get { return _terrainData; }
		}
	}
}
