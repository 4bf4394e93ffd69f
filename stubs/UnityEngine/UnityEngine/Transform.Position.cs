// Stand-in for the Unity engine (not Unity's code): a transform's position, relative to its parent's position and
// rotation (scales are not carried to children).
namespace UnityEngine
{
	public partial class Transform
	{
		private Vector3 _localPosition = Vector3.zero;

		public Vector3 position
		{
			get { return _parent != null ? _parent.position + _parent.rotation * _localPosition : _localPosition; }
			set { _localPosition = _parent != null ? Quaternion.Inverse(_parent.rotation) * (value - _parent.position) : value; }
		}

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}
	}
}
