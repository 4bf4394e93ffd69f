/*
 * Starts a chase between a runner and a catcher agent. Execute attaches a catch behaviour to the
 * runner's reactive module, creating the module if it is absent, and fires terminate index 1. When
 * enabled, it also keeps the quest objective on the runner's position and shows a progress bar fed
 * by the catching signal. When the reactive module reports the catch behaviour removed, the node
 * cleans itself up. Clean unbinds the handlers it added, removes any remaining catch behaviour,
 * hides both images and disposes the catching signal.
 */
using System;
using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Enum;
using Prisaro.Model;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Prisaro.AiScript;
using QuestTool.Type.FSM;
using Assets.Source.Service;
using Ownion.Context;
using Avocadow.Type;
using Prisaro.Event;
using Ownion.Event;
using Avocadow.NodalEditor;
using UIManager;

namespace Assets.Source.Type.Scenario
{
	public class CatchScenarioNode : ScenarioNode
	{
		public float catchRadius 
		{
			get;
			set;
		}


		public float catchTime 
		{
			get;
			set;
		}


		public float decreaseScale 
		{
			get;
			set;
		}


		/// <summary>
		/// When true, Execute shows unique images 0 and 1 and drives image 0's fill from catch
		/// progress.
		/// </summary>
		public bool catchBar 
		{
			get;
			set;
		}


		/// <summary>
		/// When true, every runner locomotion change moves the quest objective's destination to the
		/// runner.
		/// </summary>
		public bool driveObjective 
		{
			get;
			set;
		}

		/// <summary>
		/// Set through SetInt entry 0.
		/// </summary>
		private int _runnerId = -1;

		/// <summary>
		/// Set through SetInt with any entry other than 0.
		/// </summary>
		private int _catcherId = -1;


		private int _nodeId = -1;


		private Agent _runner;		

		private AbstractQuest _quest;

		private ReactiveModule _reactiveModule;
		
		
		/// <summary>
		/// Raised by the catch behaviour with a fill amount, which is forwarded to the bar and to
		/// assignFloatValue.
		/// </summary>
		private Signal.Signal<float> _catching = new Signal.Signal<float>();


		public CatchScenarioNode()
		{
			this.catchRadius = 0;

			this.catchTime = 0;


			this.decreaseScale = 1;


			this.catchBar = true;

			this.driveObjective = true;


			this._scenarioType = ScenarioType.CATCH;
		}


		public static Nodable Create()
		{
			CatchScenarioNode decorated = new CatchScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 44;

			return n;
		}


		public override void SetInt(int entryId, int value)
		{
			if (entryId == 0)
			{
				_runnerId = value;
			}
			else
			{
				_catcherId = value;
			}
		}


		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel runnerModel = service.GetModel<PlayerModel>();

			Agent runner = runnerModel.environment.GetAgentById ((uint)_runnerId);

			Agent catcher = runnerModel.environment.GetAgentById ((uint)_catcherId);

			ReactiveModule reactiveModule = runner.GetModule<ReactiveModule>();


			this._nodeId = nodeId;

			this._runner = runner;

			this._quest = quest;

			// An existing reactive module is reused, so other behaviours on the runner stay in
			// place beside the catch behaviour.
			if(reactiveModule == null)
			{
				reactiveModule = new ReactiveModule();

				runner.AddModule<ReactiveModule>(reactiveModule);
			}


			this._reactiveModule = reactiveModule;


			runner.GetModule<LocomotionModule>().changed.Bind(RunnerPositionChangedHandler);
		
			reactiveModule.AddBehavior(new CatchAgentReactiveBehaviour(catcher, catchTime, catchRadius, decreaseScale, _catching));


			// Terminate fires right after setup, before any catch progress, so the scenario goes
			// on while the chase runs.
			this.actionTerminate.Execute(new Tuple<int,int>(1, nodeId));


			reactiveModule.behaviourRemoved.Bind(BehaviourRemovedHandler);
		
		
			if(catchBar)
			{
				UniqueImageManager.instance.ShowUniqueImage(0);
				UniqueImageManager.instance.ShowUniqueImage(1);


				// Resets the bar to empty and reports 0 before any progress arrives.
				UpdateCatchBarHandler(0);
			
			
				_catching.Bind(UpdateCatchBarHandler);
			}
		}


		private void BehaviourRemovedHandler(AbstractReactiveBehaviour behaviour)
		{
			// Only removing a catch behaviour triggers cleanup. Clean sets _runner to null, so a
			// later removal event does nothing.
			if(behaviour is CatchAgentReactiveBehaviour)
			{
				if(_runner != null)
				{
					this.Clean(_quest);
				}
			}
		}


		private void RunnerPositionChangedHandler(Avocadow.AI.Core.Msa.Environment env)
		{
			if(driveObjective)
			{
				// The destination follows the runner on every locomotion change and keeps the
				// objective's current targetMap.
				_quest.objective.ChangeDestination(_quest.objective.targetMap, _runner.actor.position);
			}
		}


		private void UpdateCatchBarHandler(float fillAmount)
		{
			UnityEngine.UI.Image image = UniqueImageManager.instance.GetUniqueImage(0);

			image.fillAmount = fillAmount;


			// Each progress value is also published through assignFloatValue index 0.
			this.assignFloatValue.Execute (new Tuple<int, int, float>(0, _nodeId, fillAmount));
		}


		public override void Clean(AbstractQuest quest)
		{
			// Both fields are set to null inside this block, so the unbinding and removal run at
			// most once per Execute. Hiding the images and disposing the signal below run on every
			// call.
			if(_runner != null && _reactiveModule != null)
			{
				LocomotionModule locomotionModule = _runner.GetModule<LocomotionModule>();

				if(locomotionModule != null)
				{
					if(locomotionModule.changed.HasCallback(RunnerPositionChangedHandler))
					{
						locomotionModule.changed.Unbind(RunnerPositionChangedHandler);
					}
				}

				_runner = null;


				if(_reactiveModule.behaviourRemoved.HasCallback(BehaviourRemovedHandler))
				{
					_reactiveModule.behaviourRemoved.Unbind(BehaviourRemovedHandler);
				}


				// _runner is already null and BehaviourRemovedHandler is unbound at this point, so
				// removing the behaviour here cannot re-enter Clean.
				AbstractReactiveBehaviour catchBehaviour = _reactiveModule.GetBehaviour<CatchAgentReactiveBehaviour>();

				if(_reactiveModule != null && catchBehaviour != null)
				{
					_reactiveModule.RemoveBehaviour(catchBehaviour);
				}

				_reactiveModule = null;
			}


			UniqueImageManager.instance.HideUniqueImage(0);
			UniqueImageManager.instance.HideUniqueImage(1);


			this._catching.Dispose();
		}
	}
}
