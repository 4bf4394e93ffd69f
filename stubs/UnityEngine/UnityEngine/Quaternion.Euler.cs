// Stand-in for the Unity engine (not Unity's code): rotations from and to Euler angles in degrees (z, then x, then y, as
// Unity applies them) and one rotation after another, computed for real.
namespace UnityEngine
{
	public partial struct Quaternion
	{
		public static Quaternion Euler(float x, float y, float z)
		{
			float hx = x * Mathf.Deg2Rad * 0.5f;
			float hy = y * Mathf.Deg2Rad * 0.5f;
			float hz = z * Mathf.Deg2Rad * 0.5f;
			float cx = (float)System.Math.Cos(hx);
			float sx = (float)System.Math.Sin(hx);
			float cy = (float)System.Math.Cos(hy);
			float sy = (float)System.Math.Sin(hy);
			float cz = (float)System.Math.Cos(hz);
			float sz = (float)System.Math.Sin(hz);
			return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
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
