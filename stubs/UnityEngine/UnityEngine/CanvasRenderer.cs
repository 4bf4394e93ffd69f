// Stand-in for the Unity engine (not Unity's code): what draws a UI element; nothing is drawn here.
namespace UnityEngine
{
	public class CanvasRenderer : Component
	{
	}
}
