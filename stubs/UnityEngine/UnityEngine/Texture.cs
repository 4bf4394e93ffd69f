// Stand-in for the Unity engine (not Unity's code): a texture; nothing drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
