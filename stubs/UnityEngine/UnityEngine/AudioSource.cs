// Stand-in for the Unity engine (not Unity's code): a sound player on a game object. It keeps its settings; no
// sound comes out.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private AudioClip _clip;
		private float _volume = 1f;
		private bool _loop;

		public AudioClip clip
		{
			get { return _clip; }
			set { _clip = value; }
		}

		public float volume
		{
			get { return _volume; }
			set { _volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}

		public bool loop
		{
			get { return _loop; }
			set { _loop = value; }
		}

		public void Play()
		{
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
