using UnityEngine;

namespace Avocadow.Type
{
	public static class Math3d
	{
		public static bool AreLineSegmentsCrossing(Vector3 pointA1, Vector3 pointA2, Vector3 pointB1, Vector3 pointB2)
		{
			Vector2 a = new Vector2(pointA1.x, pointA1.z);
			Vector2 b = new Vector2(pointB1.x, pointB1.z);
			Vector2 r = new Vector2(pointA2.x - pointA1.x, pointA2.z - pointA1.z);
			Vector2 s = new Vector2(pointB2.x - pointB1.x, pointB2.z - pointB1.z);
			float denominator = r.x * s.y - r.y * s.x;
			if (denominator == 0f)
			{
				return false;
			}
			Vector2 ab = b - a;
			float t = (ab.x * s.y - ab.y * s.x) / denominator;
			float u = (ab.x * r.y - ab.y * r.x) / denominator;
			return t >= 0f && t <= 1f && u >= 0f && u <= 1f;
		}

		public static bool LineTouchCircle(Vector2 lineStart, Vector2 lineEnd, Vector2 center, float radius)
		{
			Vector2 segment = lineEnd - lineStart;
			Vector2 toCenter = center - lineStart;
			float lengthSqr = segment.x * segment.x + segment.y * segment.y;
			float t = lengthSqr == 0f ? 0f : Mathf.Clamp01((toCenter.x * segment.x + toCenter.y * segment.y) / lengthSqr);
			Vector2 nearest = lineStart + segment * t - center;
			return nearest.x * nearest.x + nearest.y * nearest.y <= radius * radius;
		}
	}
}
