// Stand-in for the Unity engine (not Unity's code): angles and limits, computed for real.
namespace UnityEngine
{
	public static partial class Mathf
	{
		public const float Deg2Rad = (float)System.Math.PI / 180f;
		public const float Rad2Deg = 180f / (float)System.Math.PI;
		public const float Infinity = float.PositiveInfinity;

		public static float Tan(float f)
		{
			return (float)System.Math.Tan(f);
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}
	}
}
