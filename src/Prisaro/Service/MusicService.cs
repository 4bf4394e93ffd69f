using Ownion.Service;
using UnityEngine;

namespace Prisaro.Service
{
	public class MusicService : AbstractService
	{
		private static readonly string MUSIC_PATH = "Sounds/Music/";
		private static readonly string SFX_PATH = "Sounds/Sfx/";

		private GameObject _soundObject;
		private AudioSource _musicSource;
		private AudioSource _sfxSource;

		#region ABSTRACTSERVICE_BEHAVIOUR
		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);

			_soundObject = new GameObject("MusicService");
			_musicSource = _soundObject.AddComponent<AudioSource>();
			_musicSource.loop = true;
			_musicSource.volume = MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_MUSIC_VOLUME, 1);
			_sfxSource = _soundObject.AddComponent<AudioSource>();
			_sfxSource.volume = MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_SFX_VOLUME, 1);
		}

		public override void Stop()
		{
			_musicSource.Stop();
		}

		public override void Destroy()
		{
			Object.Destroy(_soundObject);
		}
		#endregion ABSTRACTSERVICE_BEHAVIOUR

		public void SwitchMusic(MusicEnum music)
		{
			_musicSource.Stop();
			_musicSource.clip = Resources.Load<AudioClip>(MUSIC_PATH + music);
			_musicSource.Play();
		}

		public void StopMusic()
		{
			_musicSource.Stop();
		}

		public void PlaySfx(SfxSoundEnum sfx)
		{
			_sfxSource.PlayOneShot(Resources.Load<AudioClip>(SFX_PATH + sfx));
		}

		public void SetMusicVolume(float volume)
		{
			_musicSource.volume = volume;
		}

		public void SetSfxVolume(float volume)
		{
			_sfxSource.volume = volume;
		}
	}
}
