/*
 * Hosts the reminder panel and decides which part mediators display the current objective. It
 * follows two model events. Application-state changes turn the whole panel and its input zone on
 * only while in game. Objective changes refresh the arrow buttons and activate the matching parts,
 * passing each one the objective. A registered input zone lets a leftward swipe hide the panel.
 * Update moves the panel every frame and keeps the input zone's rectangle matched to it. Show and
 * Hide slide the panel, swap the open and close buttons, and forward the call to each part.
 */
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using UIManager.InputSystem;
using UIManager.Shape;
using UnityEngine;
using UnityEngine.UI;
using Ownion.Mediator;
using Ownion;

namespace Prisaro.Mediator
{
    public class ReminderGUIMediator : AbstractMediator
    {

        public Button _arrowOnButton;
        public Button _arrowOffButton;
        /// <summary>
        /// Bits 0 and 2 (binary 101). The arrow buttons react when either of these bits is set in
        /// the feedback mask or in the objective's mask.
        /// </summary>
        private static readonly int ARROW_MASK = 5;
        public ChallengeReminderPartMediator challengeReminderPart;
        public CloseStoryReminderPartMediator closeStoryReminderPart;
        public GuideReminderPartMediator guideReminderPart;
        public OpenRunningStoryReminderPartMediator runningStoryReminderPart;
        public OpenStoryReminderPartMediator storyReminderPart;
        public ButtonReminderPartMediator buttonReminderPart;
        public PersonnalityStampReminderPartMediator personnalityReminderPart;
        public GameObject endOfStoryReminderPart;

        public RectTransform closeReminderButton;
        public RectTransform openReminderButton;

        private ApplicationModel _applicationModel;
        private RectTransform _rect;
        private NavigationModel _navigationModel;
        private Objective _currentObjective;
        private InputZone _inputZone;
        private RectShape _rectShape;
        /// <summary>
        /// _isActive records whether the in-game setup has been applied, so each state change is
        /// handled only once. _visible tells whether the panel is slid in.
        /// </summary>
        private bool _isActive;
        private bool _visible = true;
        private int _inputZoneId = -1;
        /// <summary>
        /// _pressed is the x where the current press began. _deltaX is the leftward drag that
        /// Update uses as the panel's x while it is visible.
        /// </summary>
        private float _pressed;
        private float _deltaX;

        /// <summary>
        /// A shared object passed as the source of the LOADED loading-screen event at the end of
        /// Initialize.
        /// </summary>
        public static readonly object externalLoading = new object();


        public override void Initialize()
        {
            _navigationModel = GetModel<NavigationModel>();
            _rect = GetComponent<RectTransform>();
            _applicationModel = GetModel<ApplicationModel>();
            _inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
            // The zone starts with an empty rectangle; Update resizes it every frame to match the
            // panel.
            _inputZone = InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(new Rect(0, 0, 0, 0)), 6, true, 0);
            _rectShape = _inputZone.shape as RectShape;
            openReminderButton.gameObject.SetActive(false);
            _applicationModel.applicationStateChanged.Bind(ApplicationChangedHandler);
            _navigationModel.objectiveChanged.Bind(ObjectiveChangedHandler);
            _inputZone.inputPressed.Bind(InputPressedHandler);
            _inputZone.inputMoved.Bind(InputMovedHandler);
            _inputZone.inputReleased.Bind(InputReleasedHandler);

            // Runs the state handler once with the current state, so the panel matches the state
            // it starts in without waiting for a change event.
            ApplicationChangedHandler(_applicationModel.applicationState);
            Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, externalLoading));
        }


        private void ApplicationChangedHandler(ApplicationState state)
        {
            // Both branches check _isActive, so repeated events on the same side of IN_GAME do
            // nothing. Leaving the game hides every part and button and disables the input zone.
            if (state != ApplicationState.IN_GAME && _isActive)
            {
                challengeReminderPart.gameObject.SetActive(false);
                closeStoryReminderPart.gameObject.SetActive(false);
                guideReminderPart.gameObject.SetActive(false);
                runningStoryReminderPart.gameObject.SetActive(false);
                storyReminderPart.gameObject.SetActive(false);
                buttonReminderPart.gameObject.SetActive(false);
                openReminderButton.gameObject.SetActive(false);
                closeReminderButton.gameObject.SetActive(false);
                personnalityReminderPart.gameObject.SetActive(false);
                endOfStoryReminderPart.SetActive(false);
                InputEngine.instance.DisableInputZone(_inputZoneId);
                _isActive = false;
            }
            else if (state == ApplicationState.IN_GAME && !_isActive)
            {
                // Entering the game re-enables input and refreshes the parts from the navigation
                // model's current objective. It then restores whichever of the open and close
                // buttons matches _visible.
                InputEngine.instance.EnableInputZone(_inputZoneId);
                ObjectiveChangedHandler(_navigationModel.CurrentObjective());
                openReminderButton.gameObject.SetActive(!_visible);
                closeReminderButton.gameObject.SetActive(_visible);
                _isActive = true;
            }
        }

        private void InputPressedHandler(Vector2 position)
        {
            _pressed = position.x;

        }
        /// <summary>
        /// Only a leftward drag counts, and anything above -10 is clamped to 0. Pressing at x 400
        /// and moving to 395 gives -5, which becomes 0. Moving to 340 gives -60, and Update shifts
        /// the panel 60 to the left.
        /// </summary>
        private void InputMovedHandler(Vector2 newPosition)
        {
            _deltaX = newPosition.x - _pressed;
            if (_deltaX > -10f)
            {
                _deltaX = 0;
            }
            
        }
        /// <summary>
        /// Releasing after a drag of more than 50 to the left while visible hides the panel. The
        /// offset is reset either way, so a shorter drag snaps the panel back.
        /// </summary>
        private void InputReleasedHandler(bool a)
        {
            if (_deltaX < -50 && _visible)
            {
                Hide();
            }
            _deltaX = 0;
        }
        
        private void ObjectiveChangedHandler(Objective objective)
        {
            _currentObjective = objective;
            // The arrow buttons depend on the new objective's mask, so they are refreshed with it
            // before the parts are shown.
            CheckArrowButtonVisibility(_navigationModel.feedbackVisibilityMask);
            DisplayReminderPart();
        }

        public void Update()
        {
            // Update rewrites the panel's x every frame, so this value always wins. A visible
            // panel sits at the drag offset and a hidden one at -315, replacing the -300 that Hide
            // sets.
            _rect.anchoredPosition = new Vector2(_visible ? _deltaX : -315f, _rect.anchoredPosition.y);
            // Converts the panel's size from a 1136 by 640 reference to screen pixels. A 400 by
            // 200 panel on a 1920 by 1080 screen gives a height of 200/640*1080 = 337.5 and a
            // width of 400/1136*1920 - 25 ≈ 651. The zone's y is moved down from the panel's
            // position by that height.
            _rectShape.Set(_rect.position.x, _rect.position.y - _rect.sizeDelta.y / 640.0f * Screen.height, _rect.sizeDelta.x / 1136.0f * Screen.width - 25.0f, _rect.sizeDelta.y / 640.0f * Screen.height);
            // Both buttons sit 15 units in from the panel's right edge and halfway down it; the
            // open button is also shifted left by its own width.
            closeReminderButton.anchoredPosition = new Vector2(_rect.sizeDelta.x - 15f + _rect.anchoredPosition.x, _rect.anchoredPosition.y - _rect.sizeDelta.y / 2);
            openReminderButton.anchoredPosition = new Vector2(_rect.sizeDelta.x - 15f - openReminderButton.rect.width + _rect.anchoredPosition.x, _rect.anchoredPosition.y - _rect.sizeDelta.y / 2);
        }

        private void DisplayReminderPart()
        {
            // With no objective, every part keeps the state it already had.
            if (_currentObjective == null)
            {
                return;
            }
            ObjectiveType objectiveType = _currentObjective.type;

            if (objectiveType == ObjectiveType.CHALLENGE && _applicationModel.applicationState == ApplicationState.IN_GAME)
            {
                challengeReminderPart.gameObject.SetActive(true);
                challengeReminderPart.UpdateReminderPart(_currentObjective);
            }
            else
            {
                challengeReminderPart.gameObject.SetActive(false);
            }
            if (objectiveType == ObjectiveType.PERSONNALITY_STAMPS && _applicationModel.applicationState == ApplicationState.IN_GAME)
            {
                personnalityReminderPart.gameObject.SetActive(true);
                personnalityReminderPart.UpdateReminderPart(_currentObjective);
            }
            else
            {
                personnalityReminderPart.gameObject.SetActive(false);
            }
            
            if ((objectiveType == ObjectiveType.GUIDE || objectiveType == ObjectiveType.GUIDE_TELEPORT)
                && _applicationModel.applicationState == ApplicationState.IN_GAME)
            {
                guideReminderPart.gameObject.SetActive(true);
                guideReminderPart.UpdateReminderPart(_currentObjective);
            }
            else
            {
                guideReminderPart.gameObject.SetActive(false);
            }

            // Every part also needs the IN_GAME state. A story quest always shows the requirements
            // part, but the running-objectives part appears only once its activity's state is no
            // longer NONE.
            if (objectiveType == ObjectiveType.STORY_QUEST && _currentObjective.relatedActivity != null
                && _currentObjective.relatedActivity.state != StoryQuestStateEnum.NONE
                && _applicationModel.applicationState == ApplicationState.IN_GAME)
            {
                runningStoryReminderPart.gameObject.SetActive(true);
                runningStoryReminderPart.UpdateReminderPart(_currentObjective);
            }
            else
            {
                runningStoryReminderPart.gameObject.SetActive(false);
            }

            if (objectiveType == ObjectiveType.STORY_QUEST && _applicationModel.applicationState == ApplicationState.IN_GAME
                && _currentObjective.relatedActivity != null)

            {
                storyReminderPart.gameObject.SetActive(true);
                storyReminderPart.UpdateReminderPart(_currentObjective);
             }
             else
             {
                 storyReminderPart.gameObject.SetActive(false);
             }
            // The end-of-story part depends only on the objective type, not on the application
            // state.
            endOfStoryReminderPart.SetActive(objectiveType == ObjectiveType.END_OF_STORY);
            closeStoryReminderPart.gameObject.SetActive(
                (objectiveType == ObjectiveType.GUIDE || objectiveType == ObjectiveType.GUIDE_TELEPORT) 
                && _applicationModel.applicationState == ApplicationState.IN_GAME);
            // The button part is shown for every in-game type other than challenge, personality
            // stamps and story quest, so it also appears with guide objectives.
            buttonReminderPart.gameObject.SetActive(objectiveType != ObjectiveType.CHALLENGE  &&
                objectiveType != ObjectiveType.PERSONNALITY_STAMPS && objectiveType != ObjectiveType.STORY_QUEST
                && _applicationModel.applicationState == ApplicationState.IN_GAME);

        }

        private void CheckArrowButtonVisibility(int mask)
        {

            // With an objective, the buttons appear only if its mask has an arrow bit. For
            // example, a feedback mask of 4 with an objective mask of 1 shows the off button and
            // hides the on button. With no objective, exactly one of the two buttons is shown.
            if (_currentObjective != null)
            {
                _arrowOnButton.gameObject.SetActive((mask & ARROW_MASK) == 0 && (_currentObjective.mask & ARROW_MASK) != 0);
                _arrowOffButton.gameObject.SetActive((mask & ARROW_MASK) != 0 && (_currentObjective.mask & ARROW_MASK) != 0);
            }
            else
            {
                _arrowOnButton.gameObject.SetActive((mask & ARROW_MASK) == 0);
                _arrowOffButton.gameObject.SetActive(!((mask & ARROW_MASK) == 0));
            }
        }


        /// <summary>
        /// Only guide and guide-teleport objectives are removed; for any other type this does
        /// nothing.
        /// </summary>
        public void StopGuide()
        {
            if (_currentObjective != null)
            {
                if (_currentObjective.type == ObjectiveType.GUIDE || _currentObjective.type == ObjectiveType.GUIDE_TELEPORT)
                {
                    Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _currentObjective));
                }
            }
        }



     public void ArrowOnHandler()
        {
            // The model's feedback mask is changed first, and the buttons are then recomputed from
            // the updated mask.
            _navigationModel.ShowObjectiveFeedback(ARROW_MASK);
            CheckArrowButtonVisibility(_navigationModel.feedbackVisibilityMask);

        }

        public void ArrowOffHandler()
        {
            _navigationModel.HideObjectiveFeedback(ARROW_MASK);
            CheckArrowButtonVisibility(_navigationModel.feedbackVisibilityMask);

        }

        /// <summary>
        /// Slides the panel in, swaps to the close button and forwards Show to each part mediator;
        /// the end-of-story object is not touched.
        /// </summary>
        public void Show()
        {
            _rect.anchoredPosition = new Vector2(0, _rect.anchoredPosition.y);
            openReminderButton.gameObject.SetActive(false);
            closeReminderButton.gameObject.SetActive(true);
            _visible = true;
            challengeReminderPart.Show();
            closeStoryReminderPart.Show();
            guideReminderPart.Show();
            runningStoryReminderPart.Show();
            storyReminderPart.Show();
            buttonReminderPart.Show();
            personnalityReminderPart.Show();

        }
        /// <summary>
        /// Slides the panel out, swaps to the open button and forwards Hide to each part mediator.
        /// </summary>
        public void Hide()
        {
            _rect.anchoredPosition = new Vector2(-300f, _rect.anchoredPosition.y);
            closeReminderButton.gameObject.SetActive(false);
            openReminderButton.gameObject.SetActive(true);
            _visible = false;
            challengeReminderPart.Hide();
            closeStoryReminderPart.Hide();
            guideReminderPart.Hide();
            runningStoryReminderPart.Hide();
            storyReminderPart.Hide();
            buttonReminderPart.Hide();
            personnalityReminderPart.Hide();

        }


        /// <summary>
        /// Deletes the input zone registered in Initialize, after the base teardown.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            InputEngine.instance.DeleteInputZone(_inputZoneId);
        }

    }
}
