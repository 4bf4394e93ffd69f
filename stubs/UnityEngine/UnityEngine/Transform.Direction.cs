// Stand-in for the Unity engine (not Unity's code): a transform's axes in the world, computed for real.
namespace UnityEngine
{
	public partial class Transform
	{
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}
	}
}
