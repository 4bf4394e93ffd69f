/*
 * Sets the running quest's state to the configured value, SUCCESS by default, then fires terminate
 * index 0. The node holds no state of its own.
 */
using System;

using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Enum;
using Avocadow.NodalEditor;

namespace Assets.Source.Type.Scenario
{
	public class ChangeQuestStateScenarioNode : ScenarioNode
	{
		public QuestState newState 
		{
			get;
		 	set;
		}


		public ChangeQuestStateScenarioNode()
		{
			this.newState = QuestState.SUCCESS;


			this._scenarioType = ScenarioType.CHANGE_QUEST_STATE;
		}

		public static Nodable Create()
		{
			ChangeQuestStateScenarioNode decorated = new ChangeQuestStateScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 17;

			return n;
		}

		public override void Execute(Assets.Source.Service.ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
		{
			// The state is assigned before terminate fires, so nodes reached through index 0
			// already see the new state.
			quest.state = this.newState;

			this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, nodeId));
		}
	}
}
