/*
 * Runs the in-game speed up and speed down buttons. A press sends one accelerate or decelerate
 * request through the dispatcher, then starts a hold timer whose ticks keep sending requests until
 * release. Player and application model signals, plus booster power-up events, funnel into
 * ManageButtonState, which decides whether the buttons and the _canSpeedUp/_canSpeedDown flags are
 * enabled. UpdateButtonValues redraws the pace markers from speedIndex. Initialize must run before
 * any press, because the timers are built from _playerModel.environment; Destroy unbinds the same
 * handlers.
 */
using System.Collections.Generic;
using Assets.Source.Asset.Command.Enum;
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.View.Button;
using Assets.Source.View.Button.SpeedButton;
using Avocadow.AI.Core.Msa;
using Prisaro.Event;
using Ownion;
using Ownion.Context;
using Ownion.Event;
using Ownion.Mediator;
using UnityEngine;
using UnityEngine.UI;
using Prisaro.Model;
using Prisaro.Service;
using UIManager.InputSystem;
using Ownion.Model;
using Ownion.Type;
using UIManager.Shape;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Ownion.Type.Deferred;
using JsonIO.Type;
using Ownion.Model.Command;

namespace Prisaro.Mediator {
public class SpeedButtonsMediator : AbstractMediator {
    #region Fields
    private const float _doubleTapUpThreshold = 0.3f;
    private const float _holdButtonThreshold = 0.5f;
    private const float _doubleDecelerationThreshold = 0.3f;

    #region model
    /// <summary>
    /// Shared by every handler; also gates Destroy, since it is only set once Initialize has run.
    /// </summary>
    private PlayerModel _playerModel;
    private Avocadow.AI.Core.Msa.Timer _holdButtonSpeedUpTimer;
    private Avocadow.AI.Core.Msa.Timer _holdButtonSpeedDownTimer;
    /// <summary>
    /// Checked by SpeedUp and SpeedDown, so a hold timer that keeps ticking after the buttons are
    /// disabled sends nothing.
    /// </summary>
    private bool _canSpeedUp = true;
    private bool _canSpeedDown = true;
    private ApplicationModel _applicationModel;
    /// <summary>
    /// One-shot window, created lazily by DecelerateHandler; a second down tap inside it turns a
    /// decelerate into a brake.
    /// </summary>
    private Avocadow.AI.Core.Msa.Timer _decelerationTimer;
    private UIModel _uiModel;

    #endregion

    #region view

    public Image buttonSpeedUpImage;
    public Image buttonSpeedDownImage;

    public Button buttonSpeedUpButton;
    public Button buttonSpeedDownButton;
    public Image paceLevelMarker;
    public List<ControlContainer> controlModeContainers = new List<ControlContainer>();
    public List<Image> paceMarkers = new List<Image>();
    #endregion

    #endregion

    /// <summary>
    /// _uiModel stays null when no UIModel exists, and every later use re-checks ModelExists. The
    /// closing two calls sync the containers and markers to the current state without waiting for a
    /// change signal.
    /// </summary>
    public override void Initialize() {
        _playerModel = GetModel<PlayerModel>();
        _applicationModel = GetModel<ApplicationModel>();
        if (ModelExists<UIModel>()) {
            _uiModel = GetModel<UIModel>();
        }

        _applicationModel.controlModeChanged.Bind(ControlModeChangedHandler);
        _applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
        _playerModel.isBlockedChanged.Bind(IsBlockedChangedHandler);
        _playerModel.jumpButtonActiveChanged.Bind(JumpButtonActiveChangedHandler);
        Dispatcher.BindCallback(PowerUpEvent.ACTIVATE_POWER_UP, PowerUpActivatedHandler);
        Dispatcher.BindCallback(PowerUpEvent.DEACTIVATE_POWER_UP, PowerUpDeactivatedHandler);
        _playerModel.speedIndexChanged.Bind(SpeedIndexChangedHandler);
        _playerModel.speedManuallyChanged.Bind(SpeedManuallyChangedHandler);
        _playerModel.isUTurningChanged.Bind(IsUTurningChangedHandler);
        _playerModel.playerJumpStateChanged.Bind(IsJumpingChangedHandler);

        ControlModeChangedHandler(_applicationModel.controlMode);
        UpdateButtonValues();
    }

    #region event handler

    /// <summary>
    /// The enum value is used directly as a list index, so container order must match ControlMode
    /// order; a mode with no matching index hides every container. Only the visible container's
    /// buttons are registered with UIModel.
    /// </summary>
    private void ControlModeChangedHandler(ControlMode mode) {
        int index = (int)mode;
        for (int currentIndex = 0; currentIndex < controlModeContainers.Count; currentIndex++) {
            if (currentIndex == index) {
                controlModeContainers[currentIndex].gameObject.SetActive(true);
                if (ModelExists<UIModel>()) {
                    _uiModel.RegisterUIPart(InteractiveUIEnum.SPEED_UP_BUTTON, controlModeContainers[currentIndex].speedUp);
                    _uiModel.RegisterUIPart(InteractiveUIEnum.SPEED_DOWN_BUTTON, controlModeContainers[currentIndex].speedDown);
                }
            } else {
                controlModeContainers[currentIndex].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The object is activated before UpdateButtonValues because that method does nothing while
    /// activeSelf is false.
    /// </summary>
    public void ApplicationStateChangedHandler(ApplicationState mode) {
        if (mode == ApplicationState.IN_GAME) {
            gameObject.SetActive(true);
            UpdateButtonValues();
        } else {
            gameObject.SetActive(false);
        }
    }

    #endregion

    public void Update() {
    }

    #region interface

    /// <summary>
    /// One request goes out immediately on press. The hold timer is created once and reused, so
    /// later presses only restart it.
    /// </summary>
    public void OnPressSpeedUp() {
        SpeedUp();
        if (_holdButtonSpeedUpTimer == null) {
            _holdButtonSpeedUpTimer = new Avocadow.AI.Core.Msa.Timer(_holdButtonThreshold, true, _playerModel.environment);
            _holdButtonSpeedUpTimer.ticked.Bind(SpeedUp);
        }
        _holdButtonSpeedUpTimer.Start();
    }

    /// <summary>
    /// Expects OnPressSpeedUp to have created the timer first.
    /// </summary>
    public void OnReleaseSpeedUp() {
        _holdButtonSpeedUpTimer.Stop();
    }

    public void OnPressSpeedDown() {
        SpeedDown();
        if (_holdButtonSpeedDownTimer == null) {
            _holdButtonSpeedDownTimer = new Avocadow.AI.Core.Msa.Timer(_holdButtonThreshold, true, _playerModel.environment);
            _holdButtonSpeedDownTimer.ticked.Bind(SpeedDown);
        }
        _holdButtonSpeedDownTimer.Start();
    }

    public void OnReleaseSpeedDown() {
        _holdButtonSpeedDownTimer.Stop();
    }

    /// <summary>
    /// Accelerating also stops the deceleration window, so a down, up, down sequence starts a fresh
    /// window instead of braking.
    /// </summary>
    public void SpeedUp() {
        if (_canSpeedUp) {
            Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.ACCELERATE, true));
            if (_decelerationTimer != null) {
                _decelerationTimer.Stop();
            }
        }
    }

    /// <summary>
    /// Tick target for the hold timer. At the last speedArray index the timer stops itself, so
    /// holding at top speed sends no further requests.
    /// </summary>
    public void SpeedUp(Avocadow.AI.Core.Msa.Timer timer) {
        if (_playerModel.speedIndex == _playerModel.speedArray.Length - 1) {
            _holdButtonSpeedUpTimer.Stop();
        } else {
            SpeedUp();
        }
    }

    public void SpeedDown() {
        if (_canSpeedDown) {
            DecelerateHandler(null);
        }
    }

    /// <summary>
    /// Tick target for the down hold timer; it has no top or bottom check of its own and relies on
    /// _canSpeedDown, which is false at speedIndex 0.
    /// </summary>
    public void SpeedDown(Avocadow.AI.Core.Msa.Timer timer) {
        SpeedDown();
    }

    #endregion

    public void SpeedModifiedHandler(Ownion.Event.IEvent evt) {
        ManageButtonState();
    }

    private void SpeedIndexChangedHandler(int index) {
        ManageButtonState();
    }

    private void SpeedManuallyChangedHandler(float speed) {
        ManageButtonState();
    }

    /// <summary>
    /// Both buttons and flags are reset to enabled before the speed index is applied. Blocking
    /// conditions are not checked here, so callers that need them go through ManageButtonState.
    /// </summary>
    void UpdateButtonValues() {
        if (gameObject.activeSelf) {
            _canSpeedUp = true;
            _canSpeedDown = true;
            buttonSpeedUpButton.interactable = true;
            buttonSpeedDownButton.interactable = true;

            // Marker i is lit when i <= speedIndex - 1; for example, speedIndex 3 lights markers
            // 0, 1 and 2 and leaves the rest off.
            for (int i = 0; i < paceMarkers.Count; i++) {
                if (i <= _playerModel.speedIndex - 1) {
                    paceMarkers[i].enabled = true;
                }
                else {
                    paceMarkers[i].enabled = false;
                }
            }

            // Index 0 hides the level marker and disables slowing down. Indices 1 to 4 place the
            // marker at fixed heights, and any higher index uses the 205 position.
            switch (_playerModel.speedIndex) {
                case 0:
                    _canSpeedDown = false;

                    paceLevelMarker.enabled = false;
                    buttonSpeedDownButton.interactable = false;
                    break;

                case 1:
                    paceLevelMarker.enabled = true;
                    paceLevelMarker.rectTransform.anchoredPosition = new Vector2(-200, 61);
                    break;

                case 2:
                    paceLevelMarker.enabled = true;
                    paceLevelMarker.rectTransform.anchoredPosition = new Vector2(-200, 95);
                    break;

                case 3:
                    paceLevelMarker.enabled = true;
                    paceLevelMarker.rectTransform.anchoredPosition = new Vector2(-200, 126);
                    break;

                case 4:
                    paceLevelMarker.enabled = true;
                    paceLevelMarker.rectTransform.anchoredPosition = new Vector2(-200, 161);
                    break;

                default:
                    paceLevelMarker.enabled = true;
                    paceLevelMarker.rectTransform.anchoredPosition = new Vector2(-200, 205);
                    break;
            }
        }
    }

    private void IsBlockedChangedHandler(bool a) {
        ManageButtonState();
    }

    private void JumpButtonActiveChangedHandler(bool a) {
        ManageButtonState();
    }

    /// <summary>
    /// The cast assumes the event carries a POWER_UP_TYPE payload; only the booster affects the
    /// buttons.
    /// </summary>
    private void PowerUpActivatedHandler(Ownion.Event.IEvent evt) {
        PowerUpModel.POWER_UP_TYPE powerUpType = ((MVCEvent<PowerUpModel.POWER_UP_TYPE>)evt).content;
        if (powerUpType == PowerUpModel.POWER_UP_TYPE.BOOSTER) {
            DisableButtons();
        }
    }

    private void PowerUpDeactivatedHandler(Ownion.Event.IEvent evt) {
        PowerUpModel.POWER_UP_TYPE powerUpType = ((MVCEvent<PowerUpModel.POWER_UP_TYPE>)evt).content;
        // Re-enabling goes through ManageButtonState, so a jump, U-turn or block that is still
        // active keeps the buttons off after the booster ends.
        if (powerUpType == PowerUpModel.POWER_UP_TYPE.BOOSTER) {
            ManageButtonState();
        }
    }

    private void IsUTurningChangedHandler(bool a) {
        ManageButtonState();
    }

    private void IsJumpingChangedHandler(PlayerJumpStateEnum state) {
        ManageButtonState();
    }

    /// <summary>
    /// Any one of the five player conditions disables both buttons; only when all are clear are
    /// they rebuilt from the speed index.
    /// </summary>
    private void ManageButtonState() {
        if (_playerModel.isUTurning || _playerModel.isJumping || _playerModel.isBlocked || _playerModel.isInBoosterMode || _playerModel.playerJumpState != PlayerJumpStateEnum.NONE) {
            DisableButtons();
        } else {
            EnableButtons();
        }
    }

    private void EnableButtons() {
        UpdateButtonValues();
    }

    private void DisableButtons() {
        buttonSpeedDownButton.interactable = false;
        buttonSpeedUpButton.interactable = false;
        _canSpeedUp = false;
        _canSpeedDown = false;
    }

    /// <summary>
    /// Model signals are unbound only if Initialize got far enough to set _playerModel; dispatcher
    /// callbacks only while a context is current.
    /// </summary>
    public override void Destroy() {
        if (_playerModel != null) {
            _applicationModel.controlModeChanged.Unbind(ControlModeChangedHandler);
            _applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
            _playerModel.isBlockedChanged.Unbind(IsBlockedChangedHandler);
            _playerModel.jumpButtonActiveChanged.Unbind(JumpButtonActiveChangedHandler);
            _playerModel.speedIndexChanged.Unbind(SpeedIndexChangedHandler);
            _playerModel.speedManuallyChanged.Unbind(SpeedManuallyChangedHandler);
            _playerModel.isUTurningChanged.Unbind(IsUTurningChangedHandler);
            _playerModel.playerJumpStateChanged.Unbind(IsJumpingChangedHandler);
        }
        if (AbstractContext.current != null) {
            Dispatcher.UnbindCallback(PowerUpEvent.ACTIVATE_POWER_UP, PowerUpActivatedHandler);
            Dispatcher.UnbindCallback(PowerUpEvent.DEACTIVATE_POWER_UP, PowerUpDeactivatedHandler);
        }
    }

    /// <summary>
    /// First tap: start the 0.3 s window and send DECELERATE. Tap again before it ends: stop the
    /// window and send START_BRAKE instead.
    /// </summary>
    public void DecelerateHandler(Ownion.Event.IEvent evt) {
        if (_decelerationTimer == null) {
            _decelerationTimer = new Avocadow.AI.Core.Msa.Timer(_doubleDecelerationThreshold, false, _playerModel.environment);
        }

        if (_decelerationTimer.isRunning) {
            _decelerationTimer.Stop();
            Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE));
        } else {
            _decelerationTimer.Start();
            // At the last speed index this branch sends DECELERATE twice, once here and once
            // below.
            if (_playerModel.speedIndex == _playerModel.speedArray.Length - 1) {
                Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.DECELERATE, true));
            }
            Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.DECELERATE, true));
        }
    }
}

}
