/*
 * Waits for the grooming model's horse-fully-cleaned event and signals output index 0 each time it
 * fires. With triggerOnce, which is on by default, it unbinds after the first signal.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool;
using System;

namespace Assets.Source.Type.Scenario
{
	public class WatchGroomingScenarioNode : ScenarioNode
	{
		private GroomingModel _groomingModel;
		private AbstractQuest _quest;
		private int _nodeId = -1;

		public bool triggerOnce {get; set;}

		public WatchGroomingScenarioNode()
		{
			triggerOnce = true;
			_scenarioType = ScenarioType.WATCH_GROOMING;
		}
		
		public static Nodable Create()
		{
			WatchGroomingScenarioNode decorator = new WatchGroomingScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.WatchGrooming;
			return n;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_groomingModel = service.GetModel<GroomingModel>();

			_nodeId = nodeId;
			_quest = quest;

			_groomingModel.horseFullyCleaned.Bind(HorseFullyCleanedHandler);
		}
		
		void HorseFullyCleanedHandler(bool isCleaned)
		{
			// The isCleaned value is not checked, so every raise of the event counts.
			actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
			if(triggerOnce)
			{
				Clean(_quest);
			}
		}

		public override void Clean (AbstractQuest quest)
		{
			// Because of the HasCallback check, a second Clean after the handler has already
			// unbound itself does nothing.
			if(_groomingModel != null && _groomingModel.horseFullyCleaned.HasCallback(HorseFullyCleanedHandler))
			{
				_groomingModel.horseFullyCleaned.Unbind(HorseFullyCleanedHandler);
			}
		}
	}
}
