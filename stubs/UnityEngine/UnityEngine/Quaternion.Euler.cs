// Stand-in for the Unity engine (not Unity's code): rotations from and to Euler angles in degrees (Z, then X, then Y) and composed, computed for real.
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

		public Vector3 eulerAngles
		{
			get
			{
				float sinX = Mathf.Clamp(2f * (w * x - y * z), -1f, 1f);
				float ex = (float)System.Math.Asin(sinX) * Mathf.Rad2Deg;
				float ey = (float)System.Math.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = (float)System.Math.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3(Positive(ex), Positive(ey), Positive(ez));
			}
		}

		private static float Positive(float angle)
		{
			return angle < 0f ? angle + 360f : angle;
		}
	}
}
