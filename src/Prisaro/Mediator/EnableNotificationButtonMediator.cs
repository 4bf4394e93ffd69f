/*
 * Toggles the notification setting: a click dispatches an event carrying the negation of the user
 * model's current flag, and the yes or no label is shown to match the flag.
 */
using Prisaro.Event;
using Prisaro.Model;
using Ownion.Event;
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator {

    [RequireComponent(typeof(Button))]
    public class EnableNotificationButtonMediator : AbstractMediator{

        [SerializeField]
        private Text _yesOption = null;

        [SerializeField]
        private Text _noOption = null;


        private Button _switchValueButton;
        private UserModel _userModel;

        public override void Initialize () {
            _switchValueButton = GetComponent<Button>();
            _userModel = WaitModel<UserModel>();
        }

        public override void ModelsReady () {
            UpdateUI();
            _switchValueButton.onClick.AddListener(SwitchValue);
        }

        private void SwitchValue () {
            // UpdateUI reads the model again right after the dispatch, so the labels flip only if
            // the flag has been updated by the time Dispatch returns.
            Dispatcher.Dispatch(new MVCEvent<bool>(UserEvent.SET_ENABLE_NOTIFICATION, !_userModel.enableNotification));
            UpdateUI();
        }

        private void UpdateUI () {
            _yesOption.gameObject.SetActive(_userModel.enableNotification == true);
            _noOption.gameObject.SetActive(!_userModel.enableNotification);
        }
    }

}
