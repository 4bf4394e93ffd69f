// Stand-in for the Unity engine (not Unity's code): a sound; nothing is heard here.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
