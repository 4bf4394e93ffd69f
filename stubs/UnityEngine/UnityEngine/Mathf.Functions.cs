// Stand-in for the Unity engine (not Unity's code): absolute value and arc tangent (in radians) of floats.
using System;

namespace UnityEngine
{
	public static partial class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Atan(float f)
		{
			return (float)Math.Atan(f);
		}
	}
}
