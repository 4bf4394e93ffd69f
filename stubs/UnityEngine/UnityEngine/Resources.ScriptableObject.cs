// Stand-in for the Unity engine (not Unity's code): the assets of the game's Resources folder. This part: data
// assets (ScriptableObject), each a JSON file of the asset's serialized fields, as Unity's asset file holds
// them; the fields the file leaves out keep the values the asset's class gives them.
using Newtonsoft.Json;

namespace UnityEngine
{
	public static partial class Resources
	{
		private static ScriptableObject LoadScriptableObject(System.Type type, string path)
		{
			TextAsset file = LoadText(path);
			if (file == null)
			{
				return null;
			}
			ScriptableObject asset = (ScriptableObject)System.Activator.CreateInstance(type);
			JsonConvert.PopulateObject(file.text, asset);
			asset.name = file.name;
			return asset;
		}
	}
}
