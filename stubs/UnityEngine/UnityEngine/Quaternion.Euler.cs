// Stand-in for the Unity engine (not Unity's code): rotations from Euler angles in degrees (z, then x, then y, as
// Unity applies them) and one rotation after another, computed for real.
namespace UnityEngine
{
	public partial struct Quaternion
	{
		public static Quaternion Euler(Vector3 euler)
		{
			float toHalfRadians = 0.5f * (float)System.Math.PI / 180f;
			Quaternion qx = new Quaternion((float)System.Math.Sin(euler.x * toHalfRadians), 0f, 0f, (float)System.Math.Cos(euler.x * toHalfRadians));
			Quaternion qy = new Quaternion(0f, (float)System.Math.Sin(euler.y * toHalfRadians), 0f, (float)System.Math.Cos(euler.y * toHalfRadians));
			Quaternion qz = new Quaternion(0f, 0f, (float)System.Math.Sin(euler.z * toHalfRadians), (float)System.Math.Cos(euler.z * toHalfRadians));
			return qy * qx * qz;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}
}
