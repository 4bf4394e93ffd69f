/*
 * Shows a guide panel while the application is IN_GAME and the current navigation objective is of
 * type GUIDE or GUIDE_TELEPORT. It also switches between an arrow-on and an arrow-off button
 * depending on whether the navigation feedback mask has any ARROW_MASK bit set. Initialize hides
 * the panel, binds to objective, mask and application-state changes, and syncs the buttons with
 * the current mask. The last objective is cached so that state changes can re-check it and
 * StopGuide can remove it.
 */
using Prisaro.Model;
using Prisaro.Event;
using Prisaro.Service;

using UnityEngine;
using UnityEngine.UI;
using Ownion.Event;
using Ownion.Mediator;

namespace Prisaro.Mediator
{
    public class NavigationGuidePanelMediator : AbstractMediator
    {
        public GameObject guidePanel;
        public Text guideText;
        public Button _arrowOnButton;
        public Button _arrowOffButton;
        /// <summary>
        /// The value 5 is binary 101, so it covers bits 1 and 4 of the feedback mask.
        /// </summary>
        private static readonly int ARROW_MASK = 5;
        private NavigationModel _navigationModel;
        private Objective _currentObjective;
        private ApplicationModel _applicationModel;

        public override void Initialize()
        {
            _navigationModel = GetModel<NavigationModel>();
            _applicationModel = GetModel<ApplicationModel>();
            guidePanel.SetActive(false);
            _navigationModel.objectiveChanged.Bind(ObjectiveChangedHandler);
            _navigationModel.visibilityMaskChanged.Bind(CheckArrowButtonVisibility);
            _applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
            CheckArrowButtonVisibility(_navigationModel.feedbackVisibilityMask);
        }

        private void ApplicationStateChangedHandler(ApplicationState state)
        {
            // The panel is first shown for IN_GAME only, then the cached objective may hide it
            // again; with no objective cached yet it stays hidden.
            guidePanel.SetActive(state == ApplicationState.IN_GAME);
            if (guidePanel.activeSelf)
            {
                ObjectiveChangedHandler(_currentObjective);
            }
        }

        /// <summary>
        /// Any objective that is null or not a guide type hides the panel, even while the
        /// application is in game.
        /// </summary>
        private void ObjectiveChangedHandler(Objective objective)
        {
            _currentObjective = objective;
            if (objective != null)
            {
                if (objective.type == ObjectiveType.GUIDE || objective.type == ObjectiveType.GUIDE_TELEPORT)
                {
                    guidePanel.SetActive(true);
                    return;
                }
            }
            guidePanel.SetActive(false);
        }

        /// <summary>
        /// Removal is dispatched only for guide-type objectives, so other objective kinds are left
        /// alone.
        /// </summary>
        public void StopGuide()
        {
            if (_currentObjective != null)
            {
                if (_currentObjective.type == ObjectiveType.GUIDE || _currentObjective.type == ObjectiveType.GUIDE_TELEPORT)
                {
                    this.Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _currentObjective));
                }
            }
        }

        public void ArrowOnHandler()
        {
            _navigationModel.ShowObjectiveFeedback(ARROW_MASK);
        }

        public void ArrowOffHandler()
        {
            _navigationModel.HideObjectiveFeedback(ARROW_MASK);
        }

        /// <summary>
        /// For example, mask 4 gives 4 &amp; 5 = 4, so the on button hides and the off button
        /// shows; mask 2 gives 0, so only the on button shows.
        /// </summary>
        private void CheckArrowButtonVisibility(int mask)
        {
            _arrowOnButton.gameObject.SetActive((mask & (ARROW_MASK)) == 0);
            _arrowOffButton.gameObject.SetActive(!((mask & (ARROW_MASK)) == 0));
        }

        public override void Destroy()
        {
        }
    }
}
