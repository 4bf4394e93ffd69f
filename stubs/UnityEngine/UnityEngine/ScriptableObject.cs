// Stand-in for the Unity engine (not Unity's code): a data asset; here made with new and filled by the code.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
