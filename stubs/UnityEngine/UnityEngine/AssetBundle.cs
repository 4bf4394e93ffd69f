// Stand-in for the Unity engine (not Unity's code): an asset bundle. No bundle format is read here, so a bundle
// holds no asset: LoadAsset finds nothing, and the game falls back to what it has elsewhere.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal AssetBundle(string name)
		{
			this.name = name;
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			destroyed = true;
		}
	}
}
