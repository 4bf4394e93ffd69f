// Stand-in for the Unity engine (not Unity's code): an image in memory. Nothing is drawn.
namespace UnityEngine
{
	public partial class Texture2D : Texture
	{
	}
}
