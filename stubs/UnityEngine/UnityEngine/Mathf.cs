// Stand-in for the Unity engine (not Unity's code): float maths.
namespace UnityEngine
{
	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static float Floor(float f)
		{
			return (float)System.Math.Floor(f);
		}
	}
}
