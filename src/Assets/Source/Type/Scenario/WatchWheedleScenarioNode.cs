/*
 * Signals output index 0 each time the dispatcher raises PlayerEvent.END_WHEEDLE, from Execute
 * until Clean.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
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
	public class WatchWheedleScenarioNode : ScenarioNode
	{
        private int _nodeId = -1;
		private ScenarioService _service;
		
		public WatchWheedleScenarioNode()
		{
			_scenarioType = ScenarioType.WATCH_WHEEDLE;
		}
		
		public static Nodable Create()
		{
			WatchWheedleScenarioNode decorator = new WatchWheedleScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.WatchWheedle;
			return n;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_nodeId = nodeId;
			_service = service;
			// The callback stays bound after it fires, so every END_WHEEDLE event signals again
			// until Clean unbinds it.
			_service.Dispatcher.BindCallback(PlayerEvent.END_WHEEDLE, EndWheedleHandler);
		}

		public void EndWheedleHandler(IEvent evt)
		{
			actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
		}

		public override void Clean (AbstractQuest quest)
		{
			// Uses the service stored by Execute to unbind the same callback.
			_service.Dispatcher.UnbindCallback(PlayerEvent.END_WHEEDLE, EndWheedleHandler);
		}
	}
}
