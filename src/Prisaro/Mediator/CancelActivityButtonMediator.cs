/*
 * Drives a button that lets the player abandon their current activity after confirming in a popup.
 * In the main scene, whether the button can be pressed follows the navigation model's current
 * objective. In other scenes it is always enabled. Clicking pushes a generic popup whose title
 * names the activity picked from the navigation stack. Validating either dispatches a
 * cancel-activities event and re-evaluates the button, or, outside the main scene, asks for the
 * current map scene to be loaded.
 */
using Ownion.Mediator;
using OwnionLang.Model;
using Prisaro.Model;
using Assets.Source.Service;
using Ownion.Context;
using Prisaro.Context;
using Ownion.Event;
using Prisaro.Event;
using UIManager;
using OwnionLang.Type;
using Prisaro.Asset;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.Mediator {

    [RequireComponent(typeof(Button))]
    public class CancelActivityButtonMediator : AbstractMediator {

        [UnityEngine.SerializeField]
        private ActivityTranslations _activityTranslations = null;
        [UnityEngine.SerializeField]
        private BuyingConfirmationTranslations _buyingConfirmationTranslations = null;

        private ScenarioService _challengeService;
        private ScenarioService _questService;
        private ScenarioService _psQuestService;
        private LangModel _langModel;
        private NavigationModel _navigationModel;
        private Button _cancelActivityButton;
        private System.Type _contextType;

        public override void Initialize () {
            _cancelActivityButton = GetComponent<Button>();
            // Starts disabled so it cannot be pressed before ModelsReady decides its state.
            _cancelActivityButton.interactable = false;

            _langModel = WaitModel<LangModel>();
            // The navigation model is optional here; CancelActivity leaves the activity name empty
            // when it is absent.
            if (ModelExists<NavigationModel>()) {
                _navigationModel = GetModel<NavigationModel>();
            }
        }

        public override void ModelsReady () {
            // Captured once; ValidatePopupHandler later uses the same context type to choose
            // between cancelling in place and loading the map scene.
            _contextType = ContextHandler.GetInstance().CurrentContext.GetType();

            _cancelActivityButton.onClick.AddListener(CancelActivity);

            if (_contextType == typeof(MainContext)) { // In main scene
                _challengeService = GetServiceById<ScenarioService>(ScenarioService.CHALLENGE);
                _questService = GetServiceById<ScenarioService>(ScenarioService.STORY_QUEST);
                _psQuestService = GetServiceById<ScenarioService>(ScenarioService.PS_QUEST);

                _cancelActivityButton.interactable = _challengeService != null && _questService != null && _psQuestService != null;

                _navigationModel.objectiveChanged.Bind(ObjectiveChanged);
                ObjectiveChanged(_navigationModel.CurrentObjective());

            } else { // In Prisaro menu scene
                _cancelActivityButton.interactable = true;
            }
        }

        private void ObjectiveChanged (Objective objective) {
            // Enabled when the quest service has a running quest, or when the objective is a
            // challenge, personality stamps or story quest; a null objective disables it.
            if (objective != null) {
                _cancelActivityButton.interactable = (_questService != null && _questService.currentQuest != null && _questService.currentQuest.state == QuestTool.Enum.QuestState.RUNNING)
                    || objective.type == ObjectiveType.CHALLENGE
                    || objective.type == ObjectiveType.PERSONNALITY_STAMPS
                    || objective.type == ObjectiveType.STORY_QUEST;

                // A story quest marked mandatory cannot be cancelled, and this overrides the rule
                // above even when a quest is running.
                if (objective.type == ObjectiveType.STORY_QUEST
                    && ((QuestTool.Type.StoryQuest)objective.relatedActivity).mandatoryQuest) {
                    _cancelActivityButton.interactable = false;
                }

            } else {
                _cancelActivityButton.interactable = false;
            }

        }

        private void CancelActivity () {
            AbstractPopupView popup = PopupManager.instance.PushView((int)PopupIdEnum.GENERIC);

            // Without a navigation model the tuple stays null, and the activity placeholder in the
            // title is replaced with an empty string.
            TranslationTuple translationTuple = null;
            bool containsChallenge = false, containsStoryQuest = false, containsPersonnalityStamp = false;
            if (_navigationModel != null) {
                containsChallenge = _navigationModel.StackContains(ObjectiveType.CHALLENGE);
                containsStoryQuest = _navigationModel.StackContains(ObjectiveType.STORY_QUEST);
                containsPersonnalityStamp = _navigationModel.StackContains(ObjectiveType.PERSONNALITY_STAMPS);
                translationTuple = FindLastActivityOnStack(containsChallenge, containsStoryQuest, containsPersonnalityStamp);
            }

            StringBuilder titleBuilder = new StringBuilder();
            titleBuilder.Append(_langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.file), _buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.key));
            // Substitutes the localized activity name for ActivityTranslations.ACTIVITY_VAR inside
            // the localized leave-activity title, then the whole title is shown in upper case.
            titleBuilder = titleBuilder.Replace(ActivityTranslations.ACTIVITY_VAR, translationTuple != null ? _langModel.GetText(_langModel.LoadFileFromName(translationTuple.file), translationTuple.key) : string.Empty);
            popup.UpdateText("Title", titleBuilder.ToString().ToUpper());

            // Both popup buttons close the popup; only validate goes on to cancel the activity.
            popup.validateSignal.Bind(ValidatePopupHandler);
            popup.cancelSignal.Bind(CancelPopupHandler);
        }

        /// <summary>
        /// Picks the label in priority order: a challenge on the stack wins, then personality
        /// stamps (bravery seal label), then a story quest (quest label), and with none of them the
        /// competition label. For example, a story quest plus personality stamps gives
        /// BRAVERY_SEAL_TUPLE.
        /// </summary>
        private TranslationTuple FindLastActivityOnStack (bool containsChallenge, bool containsStoryQuest, bool containsPersonnalityStamp) {
            if (containsStoryQuest) {
                if (containsChallenge) {
                    return _activityTranslations.CHALLENGE_TUPLE;
                } else {
                    if (containsPersonnalityStamp) {
                        return _activityTranslations.BRAVERY_SEAL_TUPLE;

                    } else {
                        return _activityTranslations.QUEST_TUPLE;
                    }
                }

            } else {
                if (containsChallenge) {
                    return _activityTranslations.CHALLENGE_TUPLE;
                } else {
                    if (containsPersonnalityStamp) {
                        return _activityTranslations.BRAVERY_SEAL_TUPLE;
                    } else {
                        return _activityTranslations.COMPETITION_TUPLE;
                    }
                }
            }
        }

        private void ValidatePopupHandler (int popupId) {
            PopupManager.instance.PopView();
            // In the main scene the activities are cancelled where the player is; otherwise the
            // current map scene is loaded.
            if (_contextType == typeof(MainContext)) {
                Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.CANCEL_ACTIVITIES));
                // Re-evaluates the button against whatever objective is current after the cancel
                // event has been dispatched.
                ObjectiveChanged(_navigationModel.CurrentObjective());
            } else {
                Dispatcher.Dispatch(new LoadingSceneEvent(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE));
            }
        }

        /// <summary>
        /// Dismissing only closes the popup and leaves the activity untouched.
        /// </summary>
        private void CancelPopupHandler (int popupId) {
            PopupManager.instance.PopView();
        }

    }

}
