// Stand-in for the Unity engine (not Unity's code): a mesh's renderer; it draws nothing.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
