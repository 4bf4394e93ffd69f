// Stand-in for the Unity engine (not Unity's code): screen points against UI elements drawn over the screen, where
// an element's position is in screen pixels.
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
	}
}
