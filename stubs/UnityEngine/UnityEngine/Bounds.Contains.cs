// Stand-in for the Unity engine (not Unity's code): a point inside an axis-aligned box, computed for real.
namespace UnityEngine
{
	public partial struct Bounds
	{
		public bool Contains(Vector3 point)
		{
			Vector3 extents = _size * 0.5f;
			return point.x >= _center.x - extents.x && point.x <= _center.x + extents.x
				&& point.y >= _center.y - extents.y && point.y <= _center.y + extents.y
				&& point.z >= _center.z - extents.z && point.z <= _center.z + extents.z;
		}
	}
}
