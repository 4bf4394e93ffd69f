// Stand-in for the Unity engine (not Unity's code): rotations from angles and directions, their inverse, angles and
// blend, computed for real.
namespace UnityEngine
{
	public partial struct Quaternion
	{
		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 normal = axis.normalized;
			float half = angle * Mathf.Deg2Rad * 0.5f;
			float sin = (float)System.Math.Sin(half);
			return new Quaternion(normal.x * sin, normal.y * sin, normal.z * sin, (float)System.Math.Cos(half));
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return Euler(new Vector3(x, y, z));
		}

		public Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = this * Vector3.forward;
				Vector3 up = this * new Vector3(0f, 1f, 0f);
				Vector3 right = this * Vector3.right;
				float pitch = (float)System.Math.Asin(Mathf.Clamp(-forward.y, -1f, 1f)) * Mathf.Rad2Deg;
				float yaw = (float)System.Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
				float roll = (float)System.Math.Atan2(right.y, up.y) * Mathf.Rad2Deg;
				return new Vector3(Positive(pitch), Positive(yaw), Positive(roll));
			}
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 direction = forward.normalized;
			if (direction == Vector3.zero)
			{
				return identity;
			}
			float yaw = (float)System.Math.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
			float pitch = (float)System.Math.Asin(Mathf.Clamp(-direction.y, -1f, 1f)) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0f);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			Quaternion result = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float length = (float)System.Math.Sqrt(result.x * result.x + result.y * result.y + result.z * result.z + result.w * result.w);
			return new Quaternion(result.x / length, result.y / length, result.z / length, result.w / length);
		}

		private static float Positive(float angle)
		{
			return angle < 0f ? angle + 360f : angle;
		}
	}
}
