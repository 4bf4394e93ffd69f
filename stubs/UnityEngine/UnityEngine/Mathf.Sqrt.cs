// Stand-in for the Unity engine (not Unity's code): square root, computed for real.
namespace UnityEngine
{
	public static partial class Mathf
	{
		public static float Sqrt(float f)
		{
			return (float)System.Math.Sqrt(f);
		}
	}
}
