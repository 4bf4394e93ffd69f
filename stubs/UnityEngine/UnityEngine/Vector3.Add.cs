// Stand-in for the Unity engine (not Unity's code): the sum of two 3D vectors.
namespace UnityEngine
{
	public partial struct Vector3
	{
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}
}
