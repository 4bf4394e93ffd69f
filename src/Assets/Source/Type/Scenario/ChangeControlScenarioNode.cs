/*
 * Sets the control direction mode. Execute writes the configured mode into
 * ApplicationModel.controlDirMode and then fires terminate index 0. The mode defaults to MODE_0,
 * so an unedited node sets the model to that mode.
 */
using System;

using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Enum;

using Prisaro.Model;

using Assets.Source.Service;

using Ownion.Context;


using Avocadow.Type;
using Avocadow.NodalEditor;

namespace Assets.Source.Type.Scenario
{
	public class ChangeControlScenarioNode : ScenarioNode
	{
		public ControlDirMode mode
		{
			get;
			set;
		}


		public ChangeControlScenarioNode()
		{
			this.mode = ControlDirMode.MODE_0;


			this._scenarioType = ScenarioType.CONTROL_MODE;
		}			


		public static Nodable Create()
		{
			ChangeControlScenarioNode decorated = new ChangeControlScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 70;

			return n;
		}


		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			ApplicationModel applicationModel = service.GetModel<ApplicationModel>();


			// This replaces the previous mode, and nothing here restores it once the node
			// finishes.
			applicationModel.controlDirMode = this.mode;


			actionTerminate.Execute(new Tuple<int,int>(0, nodeId));
		}
	}
}
