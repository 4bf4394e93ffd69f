/*
 * Runs the paddock screen: the paddock horse's stats, pagination bullets, switching horses by
 * swipe or buttons, selecting the paddock horse as the current horse, and the left menu buttons.
 * It uses the visiting paddock model when one exists; in a visiting scene, most menu buttons are
 * disabled and the select button is hidden. A drag input zone over the middle of the screen is
 * registered in Initialize but stays disabled until more than one paddock horse is found. When
 * isVisiting is false, bindings to horse changes are made on entering the PADDOCK state, and the
 * paddock-horse binding is dropped on leaving it. Switching and selecting are requested by
 * dispatching player events.
 */
using Assets.Source.View.Layout;
using Prisaro.Asset;
using Prisaro.Event;
using Prisaro.Helper;
using Prisaro.Interface;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Type;
using Prisaro.Type.Customization;
using OwnionLang.Model;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.Utils;
using UIManager;
using UIManager.InputSystem;
using UIManager.Shape;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Prisaro.Mediator
{
    [AddComponentMenu("Scripts/Prisaro/Mediator/Paddock/HorsePaddockUIMediator")]
    [RequireComponent(typeof(Canvas))]
    public class HorsePaddockUIMediator : AbstractMediator
    {
        public Text _stamina;
        public Text _jump;
        public Text _speed;
        public Text _maxStamina;
        public Text _maxJump;
        public Text _maxSpeed;
        public Image _jumpCircle;
        public Image _speedCircle;
        public Image _staminaCircle;

        /// <summary>
        /// When true, ModelsReady enables the canvas instead of binding to application state
        /// changes.
        /// </summary>
        public bool isVisiting = false;

        public PaginationBulletLayout horseLayout;
        public Button selectButton;
        public GameObject trainingImage;

        [Space]
        [SerializeField]
        private Button _leftMenuInventoryButton = null;
        [SerializeField]
        private Button _leftMenuStableButton = null;
        [SerializeField]
        private Button _leftMenuGroomingButton = null;
        [SerializeField]
        private Button _leftMenuAchievmentButton = null;

        [Space]
        [SerializeField]
        private ActivityTranslations        _activityTranslations           = null;
        [SerializeField]
        private BuyingConfirmationTranslations  _buyingConfirmationTranslations = null;

        private ApplicationModel          _applicationModel;
        private CameraModel               _cameraModel;
        private CustomizationModel        _customizationModel;
        private IHorseModel               _horsesModel;
        private InputModel                _inputModel;
        private LangModel                 _langModel;
        private NavigationModel           _navigationModel;

        private Canvas                  _canvas = null;
        private InputZone               _inputZone = null;
        private List<uint>              _paddockHorseIds = new List<uint>();

        /// <summary>
        /// Stays -1 until Initialize takes an id from InputZoneIdProvider.
        /// </summary>
        private int                   _inputZoneId = -1;

        /// <summary>
        /// Swipe tracking: the x position where the press began, the horizontal distance moved
        /// since then, and the frame of the press.
        /// </summary>
        private float                 _pressed;
        private float                 _deltaX;
        private int                   _frameId;
        
        protected ToggleGroup _toggleGroup;  

        public override void Initialize()
        {
            _applicationModel = GetModel<ApplicationModel>();
            _cameraModel = GetModel<CameraModel>();
            _customizationModel = WaitModel<CustomizationModel>();
            _inputModel = GetModel<InputModel>();
            _langModel = WaitModel<LangModel>();
            _navigationModel = GetModel<NavigationModel>();

            if(ModelExists<VisitingPaddockModel>())
            {
                _horsesModel = WaitModel<VisitingPaddockModel>();
            }
            else
            {
                _horsesModel = WaitModel<HorsesModel>();
            }

            // The rectangle is given in fractions of the screen and scaled by the screen size; for
            // example, the 0.675 width becomes 1296 pixels on a 1920-pixel-wide screen.
            RectShape shape = new RectShape(new Rect(0.190f, 0.31f, 0.675f, 0.46f));
            shape.Scale(Screen.width, Screen.height);
            _inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
            // The zone reacts to drag gestures and is also recorded in the input model under the
            // PADDOCK key.
            _inputZone = InputEngine.instance.RegisterInputZone(_inputZoneId, shape, (int)InputModeEnum.GESTURE_DRAG);
            _inputModel.RegisterInputZone(InputZoneEnum.PADDOCK, _inputZoneId);
            _inputZone.inputPressed.Bind(InputPressedHandler);
            _inputZone.inputMoved.Bind(InputMovedHandler);
            _inputZone.inputReleased.Bind(InputReleasedHandler);

            // Kept disabled until ModelsReady or the PADDOCK state finds more than one paddock
            // horse to swipe between.
            InputEngine.instance.DisableInputZone(_inputZoneId);

            _canvas = GetComponent<Canvas>();

            // Disabled until ModelsReady works out whether selecting makes sense.
            selectButton.interactable = false;
        }

        public override void Destroy()
        {
            // Each unbind is guarded because the binding may never have been made; for example,
            // applicationStateChanged is only bound when isVisiting is false.
            if (_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(ApplicationStateChangedHandler))
            {
                _applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
            }

            if (_customizationModel != null && _customizationModel.horseCustomized.HasCallback(OnHorseCustomized))
            {
                _customizationModel.horseCustomized.Unbind(OnHorseCustomized);
            }

            if (_horsesModel != null)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
                _horsesModel.UnbindHorseChangedCallback(OnCurrentHorseChanged);
                _horsesModel.UnbindNewHorseObtainedCallback(NewHorsesObtainedHandler);
            }
        }

        public override void ModelsReady()
        {
            List<Horse> paddockHorses = _horsesModel.GetPaddockHorses();
            for (int i = 0; i < paddockHorses.Count; i++)
            {
                _paddockHorseIds.Add(paddockHorses[i].id);
            }

            if (!_horsesModel.isVisitingScene)
            {
                selectButton.interactable = _horsesModel.IsPaddockHorseEqualsCurrentHorse();
            }
            else
            {
                _leftMenuInventoryButton.interactable = false;
                _leftMenuStableButton.interactable = false;
                _leftMenuAchievmentButton.interactable = false;
                _leftMenuGroomingButton.interactable = true;

                selectButton.gameObject.SetActive(false);
            }

            if (paddockHorses.Count > 1 )
            {
                InputEngine.instance.EnableInputZone(_inputZoneId);
            }

            // The stable button needs a non-visiting scene and at least one stable horse.
            _leftMenuStableButton.interactable = !_horsesModel.isVisitingScene && _horsesModel.GetStableHorses().Count > 0;

            if (!isVisiting)
            {
                _applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
                ApplicationStateChangedHandler(_applicationModel.applicationState);

            } else {
                _canvas.enabled = true;
            }

            // A newly obtained horse re-runs the state handler, so that in the paddock the page
            // count, bindings and input zone reflect the new list.
            _horsesModel.BindNewHorseObtainedCallback(NewHorsesObtainedHandler);
        }

        private void NewHorsesObtainedHandler (Horse a)
        {
            ApplicationStateChangedHandler(_applicationModel.applicationState);
        }

        private void ApplicationStateChangedHandler(ApplicationState state)
        {
            // Entering the paddock rebuilds the pagination from the current list and re-syncs the
            // stats and the select button. Any other state drops the paddock-horse binding and
            // disables swiping.
            if (state == ApplicationState.PADDOCK)
            {
                List<Horse> _paddockHorses = _horsesModel.GetPaddockHorses();
                Horse currentPaddockHorse = _horsesModel.GetCurrentPaddockHorse();
                horseLayout.SetNumPages(_paddockHorses.Count);

                // IndexOf gives -1 when the current paddock horse is not in the list.
                horseLayout.SetSelectedIndex(_paddockHorses.IndexOf(currentPaddockHorse));

                _horsesModel.BindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
                OnCurrentPaddockHorseChanged(currentPaddockHorse);

                _horsesModel.BindHorseChangedCallback(OnCurrentHorseChanged);
                OnCurrentHorseChanged(_horsesModel.GetCurrentHorse());

                if (_paddockHorses.Count > 1)
                {
                    InputEngine.instance.EnableInputZone(_inputZoneId);
                }

                _leftMenuStableButton.interactable = !_horsesModel.isVisitingScene && _horsesModel.GetStableHorses().Count > 0;

            }
            else if (state != ApplicationState.PADDOCK)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
                InputEngine.instance.DisableInputZone(_inputZoneId);
            }
        }

        private void OnCurrentPaddockHorseChanged(Horse currentPaddockHorse)
        {
            horseLayout.SetSelectedIndex(_horsesModel.GetPaddockHorses().IndexOf(currentPaddockHorse));

            _stamina.text = currentPaddockHorse.stamina.ToString();
            _jump.text = currentPaddockHorse.jump.ToString();
            _speed.text = currentPaddockHorse.speed.ToString();

            _staminaCircle.fillAmount = currentPaddockHorse.staminaCompletion;
            _jumpCircle.fillAmount = currentPaddockHorse.jumpCompletion;
            _speedCircle.fillAmount = currentPaddockHorse.speedCompletion;

            // All three stats share one maximum derived from the horse's tier, shown after a
            // slash; for example, a maximum of 100 gives "/100".
            _maxJump.text =  string.Format("/{0}", Horse.GetMaxStatFromTier(currentPaddockHorse.tier).ToString());
            _maxSpeed.text = _maxJump.text;
            _maxStamina.text = _maxJump.text;

            trainingImage.gameObject.SetActive(currentPaddockHorse.isInTraining);
            // Select is possible only for a horse that is not in training and is not already the
            // current horse.
            selectButton.interactable = !currentPaddockHorse.isInTraining && !_horsesModel.IsPaddockHorseEqualsCurrentHorse();
        }

        private void OnCurrentHorseChanged (Horse currentHorse)
        {
            // Re-checked when the current horse changes, because the select rule depends on both
            // the paddock horse and the current horse.
            selectButton.interactable = !_horsesModel.GetCurrentPaddockHorse().isInTraining && !_horsesModel.IsPaddockHorseEqualsCurrentHorse();
        }

        private void InputPressedHandler(Vector2 position)
        {
            _pressed = position.x;
            _frameId = Time.frameCount;
        }

        private void InputMovedHandler(Vector2 newPosition)
        {
            _deltaX = newPosition.x - _pressed;
        }

        /// <summary>
        /// A swipe counts only if it is released within 60 frames of the press and moved more than
        /// 50 units horizontally. Dragging left goes to the next horse and dragging right to the
        /// previous one. For example, a press at x 400 released at x 320 after 20 frames gives a
        /// delta of -80 and requests the next horse.
        /// </summary>
        private void InputReleasedHandler(bool a)
        {
            // PAN TIME: The player should be able to pan to change horse in less than 1 second.
            if (Time.frameCount - _frameId < 60)
            {
                if (_deltaX < -50)
                {
                    OnNextHorse();
                }
                else if (_deltaX > 50)
                {
                    OnPreviousHorse();
                }
            }

            // Reset so that a later tap without movement is not read as a swipe using the old
            // distance.
            _deltaX = 0;
        }

        /// <summary>
        /// Only requests the switch; this screen updates its stats through
        /// OnCurrentPaddockHorseChanged once the model reports the change.
        /// </summary>
        public void OnNextHorse()
        {
            Horse nextPaddockHorse = _horsesModel.GetNextPaddockHorse();
            Dispatcher.Dispatch(new MVCEvent<uint>(PlayerEvent.SWITCH_PADDOCK_HORSE, nextPaddockHorse.id));
        }

        public void OnPreviousHorse()
        {
            Horse previousPaddockHorse = _horsesModel.GetPreviousPaddockHorse();
            Dispatcher.Dispatch(new MVCEvent<uint>(PlayerEvent.SWITCH_PADDOCK_HORSE, previousPaddockHorse.id));
        }

        /// <summary>
        /// Does nothing if the paddock horse is already the current horse. If a challenge, story
        /// quest or personality stamps objective is on the navigation stack, the player must first
        /// confirm leaving it in a popup titled with the activity chosen by LeaveActivitiesHelper.
        /// Otherwise the switch happens at once.
        /// </summary>
        public void OnSelectHorse()
        {
            if (!_horsesModel.IsPaddockHorseEqualsCurrentHorse())
            {
                bool containsChallenge = false, containsStoryQuest = false, containsPersonnalityStamp = false;
                if (_navigationModel != null) {
                    containsChallenge = _navigationModel.StackContains(ObjectiveType.CHALLENGE);
                    containsStoryQuest = _navigationModel.StackContains(ObjectiveType.STORY_QUEST);
                    containsPersonnalityStamp = _navigationModel.StackContains(ObjectiveType.PERSONNALITY_STAMPS);
                }

                if (containsChallenge || containsStoryQuest || containsPersonnalityStamp) {
                    AbstractPopupView popup = PopupManager.instance.PushView((int)PopupIdEnum.GENERIC);

                    System.Text.StringBuilder titleBuilder = new System.Text.StringBuilder();
                    OwnionLang.Type.TranslationTuple translationTuple = LeaveActivitiesHelper.FindLastActivityOnStack(_activityTranslations, containsChallenge, containsStoryQuest, containsPersonnalityStamp);
                    titleBuilder.Append(_langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.file), _buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.key));
                    titleBuilder = titleBuilder.Replace(ActivityTranslations.ACTIVITY_VAR, _langModel.GetText(_langModel.LoadFileFromName(translationTuple.file), translationTuple.key));
                    popup.UpdateText("Title", titleBuilder.ToString().ToUpper());

                    popup.cancelSignal.Bind(CancelLeavePopupHandler);
                    popup.validateSignal.Bind(ValidatePopupHandler);
                } else {
                    SwitchHorse();
                }
            }
        }

        private void SwitchHorse() {
            // Disabled immediately to block repeated presses; the horse change handlers can enable
            // it again.
            selectButton.interactable = false;
            // Full braking is requested before the current horse is switched to the paddock horse.
            Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
            Dispatcher.Dispatch(new MVCEvent<uint>(PlayerEvent.SWITCH_CURRENT_HORSE, _horsesModel.GetCurrentPaddockHorse().id));
        }

        private void CancelLeavePopupHandler (int popupId) {
            PopupManager.instance.PopView();
        }

        private void ValidatePopupHandler(int popupId) {
            PopupManager.instance.PopView();
            // The cancel-activities event is dispatched before the switch events.
            Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.CANCEL_ACTIVITIES));
            SwitchHorse();
        }

        /// <summary>
        /// Reacts only to customization of the paddock horse and unbinds itself on the first match,
        /// so it handles one such event per binding.
        /// </summary>
        private void OnHorseCustomized (CustomizationOwner owner)
        {
            if (owner.uniqueId == _horsesModel.GetCurrentPaddockHorse().id)
            {
                _customizationModel.horseCustomized.Unbind(OnHorseCustomized);

                if (_horsesModel.GetCurrentPaddockHorse().isInTraining)
                {
                    selectButton.interactable = false;
                }
                else
                {
                    selectButton.interactable = !_horsesModel.IsPaddockHorseEqualsCurrentHorse();
                }
            }
        }
    }
}
