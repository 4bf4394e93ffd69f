// Stand-in for the Unity engine (not Unity's code): an axis-aligned box.
namespace UnityEngine
{
	public partial struct Bounds
	{
		private Vector3 _center;
		private Vector3 _size;

		public Bounds(Vector3 center, Vector3 size)
		{
			_center = center;
			_size = size;
		}

		public Vector3 center
		{
			get { return _center; }
		}

		public Vector3 size
		{
			get { return _size; }
		}
	}
}
