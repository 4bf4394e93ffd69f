/*
 * Marks one story objective complete and saves the player's location. It then signals output index
 * 0 at once, without waiting for any event.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Model;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool;
using Prisaro.Type;
using System;
using Ownion.Event;
using QuestTool.State;
using Ownion.IO;
using QuestTool.State.Node;

namespace Assets.Source.Type.Scenario
{
	public class ValidQuestObjectiveScenarioNode : ScenarioNode
	{
		public int objectiveId { get ; set ;}

		public ValidQuestObjectiveScenarioNode()
		{
			objectiveId = 0;
			_scenarioType = ScenarioType.VALID_OBJECTIVE;
		}
		
		public static Nodable Create()
		{
			ValidQuestObjectiveScenarioNode decorator = new ValidQuestObjectiveScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.ValidQuestObjective;
			return n;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			var sharedQuestDataModel = service.GetModel<SharedQuestDataModel>();
			var playerModel = service.GetModel<PlayerModel>();
			var mapModel = service.GetModel<MapModel>();
			// Only the low five bits of objectiveId pick the bit, so ids wrap at 32: objectiveId 3
			// sets bit value 8, and 35 also sets 8.
			quest.objectivesCompleted |= (1) << (objectiveId & 31);
			// The whole completion mask is copied to the shared model, not just the new bit.
			sharedQuestDataModel.storyQuestObjectives = quest.objectivesCompleted;
			service.Dispatcher.Dispatch(new LocationEvent(LocationEvent.SAVE_PLAYER_LOCATION, playerModel.position, playerModel.rotation, mapModel.sceneId));
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
