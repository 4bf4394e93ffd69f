// Stand-in for the Unity engine (not Unity's code): a 3D vector from x and y (z = 0), and vectors compared
// coordinate by coordinate (the game compares a position with Vector3.zero to know whether it was set).
namespace UnityEngine
{
	public partial struct Vector3
	{
		public Vector3(float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0f;
		}

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode()
		{
			return (x + 31f * y + 961f * z).GetHashCode();
		}
	}
}
