// Stand-in for the Unity engine (not Unity's code): degree and radian conversion factors.
namespace UnityEngine
{
	public static partial class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / System.Math.PI);
	}
}
