using Ownion.Mediator;
using Prisaro.Service;
using UnityEngine;

namespace Assets.Source.Mediator.Sound
{
	public class ButtonClickFXMediator : AbstractMediator
	{
		[SerializeField]
		private SfxSoundEnum _sfx;

		private MusicService _musicService;

		public override void Initialize()
		{
			_musicService = GetService<MusicService>();
		}

		public void ButtonClickHandler()
		{
			_musicService.PlaySfx(_sfx);
		}
	}
}
