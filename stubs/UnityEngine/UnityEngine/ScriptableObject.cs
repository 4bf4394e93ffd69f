// Stand-in for the Unity engine (not Unity's code): a data asset. The game's ones are read by Resources.Load
// from the Resources folder, where each is a JSON file of its serialized fields.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
