// Stand-in for the Unity engine (not Unity's code): the smaller of two integers.
namespace UnityEngine
{
	public static partial class Mathf
	{
		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}
	}
}
