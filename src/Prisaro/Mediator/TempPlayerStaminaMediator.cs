/*
 * Keeps the player's stamina pinned at its maximum by refilling it every frame, and hides the
 * Image component on this object when initialized.
 */
using Prisaro.Model;
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator {
	
	[AddComponentMenu("Scripts/Prisaro/Mediator/Player/TempStamina")]
	public class TempPlayerStaminaMediator : AbstractMediator {
		
		private PlayerModel _playerModel;

		public override void Initialize () {
			_playerModel = GetModel<PlayerModel>();
			GetComponent<Image>().enabled = false;
		}

		void Update () {
			if (_playerModel != null)
			{
				_playerModel.stamina = _playerModel.maxStamina;
			}
		}
	}
}
