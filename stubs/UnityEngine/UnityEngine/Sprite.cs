// Stand-in for the Unity engine (not Unity's code): a picture that the UI draws; nothing is drawn, it has a name.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
