/*
 * Points the CustomizationMediator on the same GameObject at the current paddock horse, read from
 * the visiting paddock model when one exists and from the player's horses model otherwise. The
 * change callback stays bound from ModelsReady until Destroy. OnEnable also re-applies the current
 * paddock horse whenever the mediator's owner differs from it.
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
using Prisaro.Interface;

namespace Prisaro.Mediator {
    [AddComponentMenu("Scripts/Prisaro/Mediator/CurrentPaddockHorseChangeMediator"), RequireComponent(typeof(CustomizationMediator))]
    public class CurrentPaddockHorseChangeMediator : AbstractMediator {
        private IHorseModel _horsesModel;
        private CustomizationMediator _customizationMediator;

        /// <summary>
        /// OnEnable can run before ModelsReady, so this flag keeps it from reading the horse model
        /// too early.
        /// </summary>
        private bool _modelsAreReady;

        public CurrentPaddockHorseChangeMediator() { }

        public override void Initialize() {
            if (ModelExists<VisitingPaddockModel>()) {
                _horsesModel = WaitModel<VisitingPaddockModel>();
            } else {
                _horsesModel = WaitModel<HorsesModel>();
            }
            _customizationMediator = GetComponent<CustomizationMediator>();
        }

        public override void Destroy() {
            if (_horsesModel != null) {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            }
        }

        public override void ModelsReady() {
            _modelsAreReady = true;
            _horsesModel.BindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
        }

        public void OnEnable() {
            if (_modelsAreReady && _customizationMediator != null) {
                Horse newHorse = _horsesModel.GetCurrentPaddockHorse();
                // Skips the update when the mediator already has this horse as its owner.
                if (_customizationMediator.ownerId != newHorse.id) {
                    OnCurrentPaddockHorseChanged(newHorse);
                }
            }
        }

        private void OnCurrentPaddockHorseChanged(Horse currentPaddockHorse) {
            if (_customizationMediator == null) {
                _customizationMediator = GetComponent<CustomizationMediator>();
            }
            // Uses the same update as the callback path, so the enable check and model
            // notifications behave alike.
            _customizationMediator.SetOwnerId(currentPaddockHorse.id, true);
        }
    }
}
