/*
 * Starts a contextual quest's scenario the first time the application enters a given state or
 * shows a given popup. ModelsReady indexes the scene's not-yet-played quests by their trigger and
 * then binds the two handlers. Each handler acts only while the contextual scenario service is
 * idle. It reports the quest as ended, starts its scenario on this object and removes the entry so
 * that trigger cannot fire that quest again. Destroy unbinds both handlers.
 */
using Ownion.Mediator;
using Prisaro.Model;
using Prisaro.Model.Quest.Contextual;
using System.Collections.Generic;
using Assets.Source.Type.Quest.Contextual;
using Assets.Source.Service;
using UIManager;
using Prisaro.Type.Enum;
using Ownion.Event;
using Prisaro.Event;

namespace Assets.Source.Mediator.Quest.Contextual
{
	public class ContextualQuestMediator : AbstractMediator
	{
		private QuestModel _questModel;
		private UserModel _userModel;
		private ApplicationModel _applicationModel;

		/// <summary>
		/// Keyed by trigger, so if two unplayed quests name the same application state, the one
		/// later in the list overwrites the earlier one.
		/// </summary>
		private Dictionary<ApplicationState, ContextualQuest> _applicationStateToQuest = new Dictionary<ApplicationState, ContextualQuest>();
		/// <summary>
		/// Same rule as above: one quest per popup name, and the last unplayed one in the list
		/// wins.
		/// </summary>
		private Dictionary<PopUpNames, ContextualQuest> _popupNamesToQuest = new Dictionary<PopUpNames, ContextualQuest>();
		private ScenarioService _scenarioService;

		public override void Initialize()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_questModel = WaitDuplicate<QuestModel>(_applicationModel.sceneId);
			_userModel = GetModel<UserModel>();
			_scenarioService = GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
		}

		public override void ModelsReady()
		{
			foreach (ContextualQuest quest in _questModel.contextualQuest)
			{
				if (!IsAlreadyPlayed(quest.uid))
				{
					if (quest.mode == ContextualQuestMode.APPLICATION_STATE)
					{
						_applicationStateToQuest[quest.applicationState] = quest;
					}
					else if (quest.mode == ContextualQuestMode.POPUP)
					{
						_popupNamesToQuest[quest.popupId] = quest;
					}
				}
			}
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			PopupManager.instance.popupShown.Bind(PopupShownHandler);
		}

		void ApplicationStateChangedHandler (ApplicationState state)
		{
			// While a scenario is running, the trigger is ignored but the entry stays, so the
			// quest can still start the next time this state is entered.
			if (!_scenarioService.isStarted && _applicationStateToQuest.ContainsKey(state)) {
				// The quest is reported as ended before its scenario starts, so it counts as
				// played even if the scenario does not finish.
				QuestPlayed (_applicationStateToQuest[state].uid);
				_scenarioService.StartScenario (_applicationStateToQuest[state].scenario, _applicationStateToQuest[state], transform.gameObject);
				_applicationStateToQuest.Remove (state);
			}
		}

		void PopupShownHandler (int popupId)
		{
			// The popup id arrives as an int and is cast to PopUpNames for the lookup.
			if (!_scenarioService.isStarted && _popupNamesToQuest.ContainsKey((PopUpNames)popupId)) {
				QuestPlayed (_popupNamesToQuest[(PopUpNames)popupId].uid);
				_scenarioService.StartScenario (_popupNamesToQuest[(PopUpNames)popupId].scenario, _popupNamesToQuest[(PopUpNames)popupId], transform.gameObject);
				_popupNamesToQuest.Remove ((PopUpNames)popupId);
			}
		}

		private void QuestPlayed(int questId)
		{
			Dispatcher.Dispatch(new QuestEvent(QuestEvent.END_CONTEXTUAL_QUEST, questId));
		}
		
		private bool IsAlreadyPlayed(int questId)
		{
			// Played if bit questId of the user's mask is set (questId 3 tests 1 << 3 = 8) or if
			// the preference keyed by CONTEXTUAL and questId holds 1.
			bool wasPlayed = (_userModel.contextualQuests & (1 << questId)) != 0 || 
				MSDKGamePreferences.GetInt(MSDKGamePreferences.CONTEXTUAL + questId, 0) == 1;
			return wasPlayed;
		}

		public override void Destroy ()
		{
			_applicationModel.applicationStateChanged.Unbind (ApplicationStateChangedHandler);
			// The popup binding is checked before unbinding, while the application state handler
			// is unbound unconditionally.
			if (PopupManager.instance.popupShown.HasCallback(PopupShownHandler)) {
				PopupManager.instance.popupShown.Unbind (PopupShownHandler);
			}
		}
	}
}
