// Stand-in for the Unity engine (not Unity's code): the assets of the game's Resources folder. This part:
// freeing the assets nothing uses any more; the stand-in keeps no loaded asset in memory, so there is none to free.
namespace UnityEngine
{
	public static partial class Resources
	{
		public static void UnloadUnusedAssets()
		{
		}
	}
}
