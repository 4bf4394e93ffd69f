// Stand-in for the Unity engine (not Unity's code): a 2D vector's squared length.
namespace UnityEngine
{
	public partial struct Vector2
	{
		public float sqrMagnitude
		{
			get { return x * x + y * y; }
		}
	}
}
