// Stand-in for the Unity engine (not Unity's code): the box of a UI element relative to another one.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
		{
			RectTransform rect = child as RectTransform;
			Vector2 size = rect != null ? rect.sizeDelta : Vector2.zero;
			return new Bounds(child.position - root.position, new Vector3(size.x, size.y, 0f));
		}
	}
}
