// Stand-in for the Unity engine (not Unity's code): an animator's playback speed, kept as set; nothing is played.
namespace UnityEngine
{
	public partial class Animator
	{
		private float _speed = 1f;

		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}
	}
}
