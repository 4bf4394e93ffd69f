/*
 * Links a slider to either the sound-effect or the music volume, chosen by _soundType. The slider
 * starts from the saved preference, which defaults to 1. Each value change is applied at once
 * through the music service, while the value is written to preferences only when the pointer is
 * released.
 */
using UnityEngine;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Event;
using Ownion.Mediator;
using UnityEngine.UI;
using Ownion.Management;
using UnityEngine.EventSystems;
using Prisaro.Type.Enum;
using Prisaro.Service;

namespace Prisaro.Mediator {

    [RequireComponent(typeof(Slider))]
    public class SliderSetVolumeMediator : AbstractMediator, IPointerUpHandler {

        [SerializeField]
        private SoundTypeEnum _soundType;

        private Slider _sliderVolume;
        private MusicService _musicService;
        /// <summary>
        /// The last value set by the slider, kept so that OnPointerUp can save it.
        /// </summary>
        private float _volume;

        public override void Initialize()
        {
            _musicService = GetService<MusicService>();

            _sliderVolume = GetComponent<Slider>();

            if (_soundType == SoundTypeEnum.SFX) {
                _volume = MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_SFX_VOLUME, 1);
            } else {
                _volume = MSDKGamePreferences.GetFloat(MSDKGamePreferences.PREF_MUSIC_VOLUME, 1);
            }

            // Setting the value before adding the listener keeps this initial assignment from
            // calling the music service.
            _sliderVolume.value = _volume;
            _sliderVolume.onValueChanged.AddListener(ClickOnSlider);
        }

        private void ClickOnSlider(float volume) {
            _volume = volume;
            if (_soundType == SoundTypeEnum.SFX) {
                _musicService.SetSfxVolume(_volume);
            } else {
                _musicService.SetMusicVolume(_volume);
            }
        }

        /// <summary>
        /// Saving happens only on pointer release, so changes made without a pointer release are
        /// applied but not saved here.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData) {
            if (_soundType == SoundTypeEnum.SFX) {
                MSDKGamePreferences.SetFloat(MSDKGamePreferences.PREF_SFX_VOLUME, _volume);
            } else {
                MSDKGamePreferences.SetFloat(MSDKGamePreferences.PREF_MUSIC_VOLUME, _volume);
            }
        }

    }

}
