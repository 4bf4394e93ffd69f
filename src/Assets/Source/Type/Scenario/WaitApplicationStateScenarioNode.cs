/*
 * Waits until the application model reports the configured state, IN_GAME by default. If the state
 * already matches, Execute signals output index 0 at once; otherwise it binds to state changes and
 * signals when the matching state arrives.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Model;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Ownion.Event;
using Ownion.IO;
using QuestTool.Scenario;
using QuestTool.State;
using QuestTool.Type;
using QuestTool;
using System;

namespace Assets.Source.Type.Scenario
{
	public class WaitApplicationStateScenarioNode : ScenarioNode
	{
		private ApplicationModel _applicationModel;
		/// <summary>
		/// True only while the change handler is registered, so Clean unbinds only what is still
		/// bound.
		/// </summary>
		private bool _bound = false;
        private int _nodeId = -1;

		public ApplicationState state { get; set; }

		public WaitApplicationStateScenarioNode()
		{
			state = ApplicationState.IN_GAME;
			_scenarioType = ScenarioType.WAIT_APPLICATION_STATE;
		}
		
		public static Nodable Create()
		{
			WaitApplicationStateScenarioNode decorator = new WaitApplicationStateScenarioNode();

			Nodable n = new Nodable();
			n.decorated = decorator;
			decorator.type = NodeTypeEnum.WaitApplicationState;
			return n;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{			
			_applicationModel = service.GetModel<ApplicationModel>();

			_nodeId = nodeId;
			if(_applicationModel.applicationState == state)
			{
				actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
			}
			else
			{
				_bound = true;
				_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			}
		}
		
		void ApplicationStateChangedHandler(ApplicationState newState)
		{
			// Other states are ignored and the handler stays bound. The first match signals and
			// unbinds, so the node fires once.
			if(newState == state)
			{
				actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
				_bound = false;
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
			}
		}


		public override void Clean (AbstractQuest quest)
		{
			if(_applicationModel != null && _bound)
			{
				_applicationModel.applicationStateChanged.Unbind(ApplicationStateChangedHandler);
			}
		}
	}
}
