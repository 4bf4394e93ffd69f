// Stand-in for the Unity engine (not Unity's code): a terrain's data; only its height map's width.
namespace UnityEngine
{
	public class TerrainData : Object
	{
		private readonly int _heightmapWidth = 513;

		public int heightmapWidth
		{
			get { return _heightmapWidth; }
		}
	}
}
