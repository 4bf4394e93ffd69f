// Stand-in for the Unity engine (not Unity's code): rotations from angles and composed, computed for real.
namespace UnityEngine
{
	public partial struct Quaternion
	{
		public static Quaternion Euler(float x, float y, float z)
		{
			double rx = x * System.Math.PI / 360.0;
			double ry = y * System.Math.PI / 360.0;
			double rz = z * System.Math.PI / 360.0;
			float sx = (float)System.Math.Sin(rx), cx = (float)System.Math.Cos(rx);
			float sy = (float)System.Math.Sin(ry), cy = (float)System.Math.Cos(ry);
			float sz = (float)System.Math.Sin(rz), cz = (float)System.Math.Cos(rz);
			return new Quaternion(
				sx * cy * cz + cx * sy * sz,
				cx * sy * cz - sx * cy * sz,
				cx * cy * sz - sx * sy * cz,
				cx * cy * cz + sx * sy * sz);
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
