// Stand-in for the Unity engine (not Unity's code): a line drawn through points; nothing drawn here.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
	}
}
