// Stand-in for the Unity engine (not Unity's code): a float rounded, or floored, to an integer.
namespace UnityEngine
{
	public static partial class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)System.Math.Round(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)System.Math.Floor(f);
		}
	}
}
