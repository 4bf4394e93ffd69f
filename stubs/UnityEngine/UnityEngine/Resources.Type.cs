// Stand-in for the Unity engine (not Unity's code): an asset of the Resources folder asked for by its type; only
// texts and prefabs are found here.
namespace UnityEngine
{
	public static partial class Resources
	{
		public static Object Load(string path, System.Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return LoadText(path);
			}
			return systemTypeInstance == typeof(GameObject) ? LoadPrefab(path) : null;
		}
	}
}
