/*
 * Stops the dialog the dialog model is playing, found by the uid in the first element of
 * playingDialogTuple, then fires terminate index 0. When no dialog is playing, the stop is skipped
 * but terminate still fires. Clean is empty because the node holds no state.
 */
using System;

using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Enum;
using Assets.Source.Service;
using Ownion.Event;
using Prisaro.Event;
using Ownion.Core;
using Ownion.Context;
using Prisaro.Model;
using Avocadow.NodalEditor;
using Avocadow.Type;
using DialogTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class CloseDialogScenarioNode : ScenarioNode
	{		
		public CloseDialogScenarioNode()
		{
			this._scenarioType = ScenarioType.CLOSE_DIALOG;
		}


		public static Nodable Create()
		{
			CloseDialogScenarioNode decorated = new CloseDialogScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 86;

			return n;
		}


		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			DialogModel dialogModel = service.GetModel<DialogModel>();

			if(dialogModel.playingDialogTuple != null)
			{
				dialogModel.StopDialog(dialogModel.playingDialogTuple.v0.uid);
			}


			this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}


		public override void Clean(AbstractQuest quest)
		{
		}
	}
}
