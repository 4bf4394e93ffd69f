// Stand-in for the Unity engine (not Unity's code): a 4x4 matrix, computed for real.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		private float[] _m;

		private float[] m
		{
			get
			{
				if (_m == null)
				{
					_m = new float[16];
				}
				return _m;
			}
		}

		public float this[int row, int column]
		{
			get { return m[row + column * 4]; }
			set { m[row + column * 4] = value; }
		}

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 result = new Matrix4x4();
				for (int i = 0; i < 4; i++)
				{
					result[i, i] = 1f;
				}
				return result;
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 result = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++)
					{
						sum += a[row, k] * b[k, column];
					}
					result[row, column] = sum;
				}
			}
			return result;
		}

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			Matrix4x4 result = identity;
			Vector3[] axes = new Vector3[] { rotation * new Vector3(scale.x, 0f, 0f), rotation * new Vector3(0f, scale.y, 0f), rotation * new Vector3(0f, 0f, scale.z) };
			for (int column = 0; column < 3; column++)
			{
				result[0, column] = axes[column].x;
				result[1, column] = axes[column].y;
				result[2, column] = axes[column].z;
			}
			result[0, 3] = position.x;
			result[1, 3] = position.y;
			result[2, 3] = position.z;
			return result;
		}

		public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
		{
			float cotangent = 1f / Mathf.Tan(fov * Mathf.Deg2Rad * 0.5f);
			Matrix4x4 result = new Matrix4x4();
			result[0, 0] = cotangent / aspect;
			result[1, 1] = cotangent;
			result[2, 2] = -(zFar + zNear) / (zFar - zNear);
			result[2, 3] = -2f * zFar * zNear / (zFar - zNear);
			result[3, 2] = -1f;
			return result;
		}
	}
}
