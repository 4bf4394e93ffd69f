// Stand-in for the Unity engine (not Unity's code): an axis-aligned box.

namespace UnityEngine
{
	public struct Bounds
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

		public bool Contains(Vector3 point)
		{
			Vector3 extents = _size * 0.5f;
			return point.x >= _center.x - extents.x && point.x <= _center.x + extents.x
				&& point.y >= _center.y - extents.y && point.y <= _center.y + extents.y
				&& point.z >= _center.z - extents.z && point.z <= _center.z + extents.z;
		}
	}
}
