// Stand-in for the Unity engine (not Unity's code): a transform's position in the world, kept as set (like its
// rotation here, a parent's moves are not carried to its children).
namespace UnityEngine
{
	public partial class Transform
	{
		private Vector3 _position = Vector3.zero;

		public Vector3 position
		{
			get { return _position; }
			set { _position = value; }
		}
	}
}
