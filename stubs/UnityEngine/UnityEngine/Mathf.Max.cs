// Stand-in for the Unity engine (not Unity's code): the larger of two numbers.
namespace UnityEngine
{
	public static partial class Mathf
	{
		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}
	}
}
