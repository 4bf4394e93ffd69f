/*
 * Shows a mode-toggle button only in the PADDOCK and CUSTOMIZATION application states, labelled
 * "Customization" in PADDOCK and "Back" in CUSTOMIZATION, and hides and disables it in every other
 * state. SwitchMode asks for CUSTOMIZATION, or for PADDOCK when already in CUSTOMIZATION, by
 * dispatching a CHANGE_STATE event; the visible update comes back through applicationStateChanged.
 */
using Ownion.Mediator;
using Prisaro.Model;
using Prisaro.Event;
using Ownion.Event;
using UnityEngine.UI;
using AvocadowCore.Util.Tools;
using UIManager.InputSystem;
using UIManager.Shape;
using UnityEngine;

namespace Prisaro.Mediator
{
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(Image))]
    public class CustoModeButtonMediator : AbstractMediator
    {

        #region Statics
        private static readonly string CUSTOMIZATION_STATE_PANEL = "Back";
        private static readonly string PADDOCK_STATE_LABEL = "Customization";
        #endregion


        #region Variables

        //--------------------------------------------
        private Prisaro.Model.ApplicationModel _applicationModel;
        private Image _image;
        private Button _button;
        #endregion


        #region Mediator's Life Cycle

        //--------------------------------------------
        public CustoModeButtonMediator()
        {
        }

        //--------------------------------------------
        public override void Initialize()
        {
            _applicationModel = GetModel<ApplicationModel>();
            _image = GetComponent<Image>();
            _button = GetComponent<Button>();
            // Binding before the direct call keeps later changes tracked, and the direct call
            // applies the state already current at startup.
            _applicationModel.applicationStateChanged.Bind( ApplicationStateChangedHandler );

            //Launch callback
            ApplicationStateChangedHandler( _applicationModel.applicationState );

        }

        //--------------------------------------------
        public override void Destroy()
        {
            // Unbinds only when the model exists and the handler is still bound.
            if( _applicationModel != null && _applicationModel.applicationStateChanged.HasCallback( ApplicationStateChangedHandler ) )
            {
                _applicationModel.applicationStateChanged.Unbind( ApplicationStateChangedHandler );

            }

        }

        #endregion

        #region Callbacks

        //--------------------------------------------
        private void ApplicationStateChangedHandler( ApplicationState state )
        {
            
            // Image, button and child Text are switched together so the button is never clickable
            // while invisible.
            if( state == ApplicationState.PADDOCK || state == ApplicationState.CUSTOMIZATION )
            {
                _image.enabled = true;
                _button.interactable = true;
                GetComponentInChildren<Text>().enabled = true;
                GetComponentInChildren< Text >().text = state == ApplicationState.PADDOCK ? PADDOCK_STATE_LABEL : CUSTOMIZATION_STATE_PANEL;

            }
            else
            {
                _image.enabled = false;
                _button.interactable = false;
                GetComponentInChildren< Text >().enabled = false;
            }

        }
		#endregion

        //--------------------------------------------
        public void SwitchMode()
        {
            // Any state other than CUSTOMIZATION requests CUSTOMIZATION; only CUSTOMIZATION
            // requests PADDOCK.
            ApplicationState switchState = ( _applicationModel.applicationState == ApplicationState.CUSTOMIZATION ? ApplicationState.PADDOCK : ApplicationState.CUSTOMIZATION );
            Dispatcher.Dispatch( new MVCEvent<ApplicationState>( ApplicationEvent.CHANGE_STATE, switchState ) );
        }

    }
}
