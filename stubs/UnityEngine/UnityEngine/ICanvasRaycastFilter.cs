// Stand-in for the Unity engine (not Unity's code): a component telling whether a screen point reaches its element.
namespace UnityEngine
{
	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}
