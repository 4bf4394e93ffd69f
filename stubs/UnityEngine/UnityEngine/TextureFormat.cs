// Stand-in for the Unity engine (not Unity's code): an image's pixel format.
namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32
	}
}
