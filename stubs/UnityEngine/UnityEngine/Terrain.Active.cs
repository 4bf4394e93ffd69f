// Stand-in for the Unity engine (not Unity's code): the active terrain. Scenes are not written, so it is a blank
// placeholder terrain, made when first asked for.
namespace UnityEngine
{
	public partial class Terrain
	{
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
	}
}
