/*
 * Requests an application state change. Execute dispatches a CHANGE_STATE event carrying newState
 * through the service's dispatcher, then fires terminate index 0 right away without waiting for
 * the change. newState defaults to IN_GAME.
 */
using System;

using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Enum;
using Prisaro.Model;
using Assets.Source.Service;
using Ownion.Context;
using Avocadow.Type;
using Avocadow.NodalEditor;
using Ownion.Event;
using Prisaro.Event;

namespace Assets.Source.Type.Scenario
{
	public class ChangeApplicationStateScenarioNode : ScenarioNode
	{
		public ApplicationState newState 
		{
			get;
			set;
		}


		public ChangeApplicationStateScenarioNode()
		{
			this.newState = ApplicationState.IN_GAME;


			this._scenarioType = ScenarioType.APPLICATION_STATE;
		}


		public static Nodable Create()
		{
			ChangeApplicationStateScenarioNode decorated = new ChangeApplicationStateScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 64;

			return n;
		}


		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			// The node only sends the event and holds no state, so it overrides no cleanup.
			service.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, this.newState));


			this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
