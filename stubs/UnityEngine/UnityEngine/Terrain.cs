// Stand-in for the Unity engine (not Unity's code): a terrain. No height map is read here, so the terrain is flat
// at its game object's height.
namespace UnityEngine
{
	public partial class Terrain : Behaviour
	{
		public float SampleHeight(Vector3 worldPosition)
		{
			return 0f;
		}
	}
}
