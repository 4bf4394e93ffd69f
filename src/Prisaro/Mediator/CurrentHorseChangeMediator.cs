/*
 * Keeps the CustomizationMediator on the same GameObject pointed at the player's current horse:
 * each current-horse change from HorsesModel sets that horse's id as its owner.
 */
using UnityEngine;

using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Event;
using Prisaro.Helper;
using Valmetec.Event;
using Valmetec.Mediator;
using Ownion.Mediator;
using Valmetec.Core;
using Prisaro.Interface.CommandHandler;
using Prisaro.Mediator.Customization;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator {
    [AddComponentMenu("Scripts/Prisaro/Mediator/CurrentHorseChangeMediator")]
    public class CurrentHorseChangeMediator : AbstractMediator {
        private HorsesModel _horsesModel;
        private CustomizationMediator _customizationMediator;

        public CurrentHorseChangeMediator() { }

        public override void Initialize() {
            _horsesModel = WaitModel<HorsesModel>();
            _customizationMediator = GetComponent<CustomizationMediator>();
        }

        /// <summary>
        /// Unbinds only if ModelsReady actually bound the callback.
        /// </summary>
        public override void Destroy() {
            if (_horsesModel != null) {
                if (_horsesModel.currentHorseChanged.HasCallback(OnCurrentHorseChanged)) {
                    _horsesModel.currentHorseChanged.Unbind(OnCurrentHorseChanged);
                }
            }
        }

        public override void ModelsReady() {
            _horsesModel.currentHorseChanged.Bind(OnCurrentHorseChanged);
        }

        private void OnCurrentHorseChanged(Horse currentHorse) {
            // Fetched again in case the component was not present when Initialize ran.
            if (_customizationMediator == null) {
                _customizationMediator = GetComponent<CustomizationMediator>();
            }
            _customizationMediator.SetOwnerId(currentHorse.id, true);
        }
    }
}
