// Stand-in for the Unity engine (not Unity's code): a sound player on a game object. No sound comes out.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip
		{
			set { }
		}

		public float volume
		{
			set { }
		}

		public bool loop
		{
			set { }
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
