// Stand-in for the Unity engine (not Unity's code): a float raised to a power.
using System;

namespace UnityEngine
{
	public static partial class Mathf
	{
		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}
	}
}
