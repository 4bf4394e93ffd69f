// Stand-in for the Unity engine (not Unity's code): a rotation turning a vector, computed for real:
// with u the rotation's vector part, v' = v + 2w (u x v) + 2 u x (u x v).
namespace UnityEngine
{
	public partial struct Quaternion
	{
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 u = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 t = Cross(u, point) * 2f;
			return point - t * -rotation.w - Cross(t, u);
		}

		private static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}
}
