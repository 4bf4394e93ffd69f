// Stand-in for the Unity engine (not Unity's code): a transform's place and rotation under its parent, kept as set,
// and its children enumerated in order.
using System.Collections;

namespace UnityEngine
{
	public partial class Transform : IEnumerable
	{
		private Vector3 _localPosition = Vector3.zero;
		private Quaternion _localRotation = Quaternion.identity;

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
