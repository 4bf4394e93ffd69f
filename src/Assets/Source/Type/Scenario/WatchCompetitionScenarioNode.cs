/*
 * Checks once whether a competition has a recorded star score and branches on the result,
 * signalling synchronously from Execute.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Ownion.Event;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool;
using System;

namespace Assets.Source.Type.Scenario
{
	public class WatchCompetitionScenarioNode : ScenarioNode
	{
		public int competitionId { get; set; }

		public WatchCompetitionScenarioNode()
		{
			competitionId = 0;
			_scenarioType = ScenarioType.WATCH_COMPETITION;
		}
		
		public static Nodable Create()
		{
			WatchCompetitionScenarioNode decorator = new WatchCompetitionScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.WatchCompetition;
			return n;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			var competitionModel = service.GetModel<CompetitionModel>();
			// competitionId indexes competitions directly. A last star score of 0 or more signals
			// output index 0; anything below 0 signals index 1.
			if(competitionModel.competitions[competitionId].GetLastScoreStar() >= 0)
			{
				actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
			}
			else
			{
				actionTerminate.Execute(new Tuple<int, int>(1, nodeId));
			}
		}
	}
}
