// Stand-in for the Unity engine (not Unity's code): the smaller of two floats, and floats equal but for rounding.
using System;

namespace UnityEngine
{
	public static partial class Mathf
	{
		public static float Min(float a, float b)
		{
			return a < b ? a : b;
		}

		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), 1.17549435E-38f * 8f);
		}
	}
}
