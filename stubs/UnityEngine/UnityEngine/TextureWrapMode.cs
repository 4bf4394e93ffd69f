// Stand-in for the Unity engine (not Unity's code): how a texture is read past its edges.
namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Clamp
	}
}
