// Stand-in for the Unity engine (not Unity's code): a rotation.

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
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
