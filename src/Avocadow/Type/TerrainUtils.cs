using UnityEngine;

namespace Avocadow.Type
{
	public class TerrainUtils
	{
		public static float GetHeight(Terrain terrain, float x, float z, bool worldHeight = false)
		{
			if (terrain == null)
			{
				return 0f;
			}
			return terrain.SampleHeight(new Vector3(x, 0f, z)) + terrain.transform.position.y;
		}
	}
}
