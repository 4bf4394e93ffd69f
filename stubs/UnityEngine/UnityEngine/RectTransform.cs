// Stand-in for the Unity engine (not Unity's code): the place of a UI element in the hierarchy.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
	}
}
