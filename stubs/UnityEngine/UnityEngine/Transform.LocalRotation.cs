// Stand-in for the Unity engine (not Unity's code): the rotation relative to the parent, kept.
namespace UnityEngine
{
	public partial class Transform
	{
		private Quaternion _localRotation = Quaternion.identity;

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value; }
		}
	}
}
