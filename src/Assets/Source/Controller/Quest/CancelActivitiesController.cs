/*
 * Cancels the running objective and scenarios. It first removes the current navigation objective,
 * if there is one, and then stops the current scenario of five ScenarioService instances, each
 * fetched by its id constant. All stops use QuestState.CANCEL with true. The challenge, PS quest,
 * contextual and random-event services are stopped without any check.
 */
using Assets.Source.Service;
using Ownion.Controller;
using QuestTool.Enum;
using Prisaro.Event;
using Prisaro.Model;

public class CancelActivitiesController : AbstractController
{
	private ScenarioService _questScenarioService;
	private ScenarioService _challengeScenarioService;
	private ScenarioService _psQuestScenarioService;
	private ScenarioService _contextualScenarioService;
	private ScenarioService _randomEventScenarioService;
	private NavigationModel _navigationModel;

	public CancelActivitiesController() : base()
	{
	}

	public override void CreationComplete()
	{
		_questScenarioService = GetServiceById<ScenarioService>(ScenarioService.STORY_QUEST);
		_challengeScenarioService = GetServiceById<ScenarioService>(ScenarioService.CHALLENGE);
		_psQuestScenarioService = GetServiceById<ScenarioService>(ScenarioService.PS_QUEST);
		_contextualScenarioService = GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
		_randomEventScenarioService = GetServiceById<ScenarioService>(ScenarioService.RANDOM_EVENTS);

		_navigationModel = GetModel<NavigationModel>();
	}

	public override void Execute()
	{
		if (_navigationModel.CurrentObjective() != null)
		{
			// CurrentObjective is read again here, so the removal event carries the objective as
			// it is at dispatch time.
			Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, _navigationModel.CurrentObjective()));
		}

		// A mandatory story quest survives the cancel. The cast assumes the story-quest service's
		// current quest is a StoryQuest.
		if (_questScenarioService.currentQuest != null && !((QuestTool.Type.StoryQuest) _questScenarioService.currentQuest).mandatoryQuest)
		{
			_questScenarioService.StopCurrentScenario(QuestState.CANCEL, true);
		}

		// Stop other kind of scenarios
		_challengeScenarioService.StopCurrentScenario(QuestState.CANCEL, true);
		_psQuestScenarioService.StopCurrentScenario(QuestState.CANCEL, true);
		_contextualScenarioService.StopCurrentScenario(QuestState.CANCEL, true);
		_randomEventScenarioService.StopCurrentScenario(QuestState.CANCEL, true);
	}

	public override void Reset()
	{
	}
}
