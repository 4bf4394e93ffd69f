/*
 * Creates or updates the quest's navigation objective. On a normal run it builds an objective
 * whose kind depends on the numeric quest type and targets the current scene. It stores the
 * objective on the quest and announces it with ADD_OBJECTIVE. With update set, it only changes the
 * mask on the quest's existing objective and raises that objective's changed signal. Clean removes
 * the objective only for quest types below 10, and at most once per Execute.
 */
using System;

using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Enum;

using Prisaro.Model;
using Ownion.Event;
using Prisaro.Event;
using Assets.Source.Type.Enum;

using Assets.Source.Service;
using Ownion.Context;
using Avocadow.Type;
using Ownion.Core;
using Avocadow.NodalEditor;

namespace Assets.Source.Type.Scenario
{
	public class ComputeObjectiveScenarioNode : ScenarioNode
	{
		public bool update
		{
			get;
		 	set;
		}


		public int mask;


		/// <summary>
		/// Reset in Execute and set in Clean, so REMOVE_OBJECTIVE is dispatched at most once per
		/// run.
		/// </summary>
		private bool _cleaned = false;


		private ScenarioService _scenarioService;


		private Objective _objective;


		public ComputeObjectiveScenarioNode()
		{
			this.update = false;

			this._scenarioType = ScenarioType.OBJECTIVE;
		}


		public static Nodable Create()
		{
			ComputeObjectiveScenarioNode decorated = new ComputeObjectiveScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 4;

			return n;
		}


		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_scenarioService = service;

			_cleaned = false;

			MapModel mapModel = service.GetModel<MapModel>();



			if(!update)
			{
				int type = (int)quest.type;


				// For example, type 5 gives CHALLENGE, types 10 through 29 give STORY_QUEST, and
				// 30 or more gives PERSONNALITY_STAMPS.
				if(type < 10)
				{
					_objective = new Objective(ObjectiveType.CHALLENGE);
				}
				else if(type < 30)
				{
					_objective = new Objective(ObjectiveType.STORY_QUEST);
				}
				else
				{
					_objective = new Objective(ObjectiveType.PERSONNALITY_STAMPS);
				}

				_objective.SetDestination((MapEnum)mapModel.sceneId);

			
				_objective.relatedActivity = quest;

				_objective.mask = this.mask;

				quest.objective = _objective;

				service.Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.ADD_OBJECTIVE, this._objective));
			}
			else
			{				
				// Update mode depends on an earlier non-update run having stored quest.objective.
				this._objective = quest.objective;


				this._objective.mask = this.mask;

				this._objective.changed.Execute(this._objective);
			}


			this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}


		public override void Clean (AbstractQuest quest)
		{
			// Only quest types below 10, the CHALLENGE kind, have their objective removed. Other
			// objectives stay after cleanup.
			if((int)quest.type < 10 && !_cleaned)
			{
				_cleaned = true;

				// Both are null if Clean runs before any Execute, which skips the dispatch.
				if(_scenarioService != null && this._objective != null)
				{
					_scenarioService.Dispatcher.Dispatch(new NavigationEvent(NavigationEvent.REMOVE_OBJECTIVE, this._objective));
				}
			}
		}
	}
}
