// Stand-in for the Unity engine (not Unity's code): the box of a UI element relative to another one, and screen points
// against UI elements drawn over the screen, where an element's position is in screen pixels.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			Rect local = rect.rect;
			return local.Contains(new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y));
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			return RectangleContainsScreenPoint(rect, screenPoint);
		}

		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
		{
			RectTransform rect = child as RectTransform;
			Vector2 size = rect != null ? rect.sizeDelta : Vector2.zero;
			return new Bounds(child.position - root.position, new Vector3(size.x, size.y, 0f));
		}
	}
}
