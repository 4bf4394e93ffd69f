/*
 * Overlays chosen locomotion settings on one agent's engine when the node runs, then fires
 * terminate index 0 straight away. Each setting has a change flag and a value, and only flagged
 * values are written, so the engine keeps its other settings. Values come from the editable
 * properties or from SetInt and SetFloat, which route by entry id. The agent is found by numeric
 * id when SetInt entry 0 supplied one, and otherwise by actorKey in the service's key-to-agent
 * map.
 */
using System;

using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;

using UnityEngine;

using QuestTool.Scenario;
using QuestTool.Type.FSM;
using QuestTool.Type;

using QuestToolEditor.Type;

using QuestTool.Enum;

using Assets.Source.Service;

using Prisaro.Model;
using Ownion.Context;
using Avocadow.Type;
using Avocadow.NodalEditor;

namespace Assets.Source.Type.Scenario.ActionScenario
{
	public class ChangeAgentLocomotionScenarioNode : ScenarioNode
	{
		public string actorKey 
		{
			get;
		 	set;
		}

		//Change targetspeed
		public bool changeTargetSpeed 
		{
			get;
			set;
		} 


		public float newTargetSpeed 
		{
			get;
			set;
		}


		//Change maxSpeed
		public bool changeMaxSpeed
		{
			get;
			set;
		}


		public float newMaxSpeed
		{
			get;
			set;
		}

		//Change angularSpeed
		public bool changeAngularSpeed
		{
			get;
			set;
		}


		public float angularSpeed
		{
			get;
			set;
		}	

		//Change acceleratorFactor
		public bool changeAcceleratorFactor
		{
			get;
			set;
		}


		public float acceleratorFactor
		{
			get;
			set;
		}


		//Change decceleratorFactor
		public bool changeDecceleratorFactor
		{
			get;
			set;
		}


		public float decceleratorFactor
		{
			get;
			set;
		}


		//Change stopFactor
		public bool changeStopFactor
		{
			get;
			set;
		}


		public float stopFactor
		{
			get;
			set;
		}


		/// <summary>
		/// -1 means no id was supplied, which makes Execute fall back to the actorKey lookup.
		/// </summary>
		private int _agentId = -1;


		/// <summary>
		/// Every change flag starts false, so an unedited node changes nothing. The factors default
		/// to 1 and the speeds to 0.
		/// </summary>
		public ChangeAgentLocomotionScenarioNode()
		{
			this.changeMaxSpeed = false;

			this.changeTargetSpeed = false;

			this.changeStopFactor = false;

			this.changeAngularSpeed = false;

			this.changeDecceleratorFactor = false;

			this.changeAcceleratorFactor = false;

			this.newMaxSpeed = 0;

			this.decceleratorFactor = 1;

			this.acceleratorFactor = 1;

			this.stopFactor = 1;

			this.angularSpeed = 1;

			this.newTargetSpeed = 0;


			this._scenarioType = ScenarioType.CHANGE_LOCOMOTION;
		}


		public static Nodable Create ()
		{
			ChangeAgentLocomotionScenarioNode decorated = new ChangeAgentLocomotionScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 22;

			return n;
		}


		/// <summary>
		/// Entry 0 sets the agent id, and entries 2 to 7 set the same values as SetFloat, converted
		/// from int. Entry 1 and any other id are ignored, and no entry sets a change flag.
		/// </summary>
		public override void SetInt(int entryId, int value)
		{
			if (entryId == 0) 
			{
				_agentId = value;
			} 
			else if (entryId == 2) 
			{
				this.newMaxSpeed = (float)value;
			}
			else if (entryId == 3) 
			{
				this.newTargetSpeed = value;
			}
			else if (entryId == 4) 
			{
				this.angularSpeed = value;
			}
			else if (entryId == 5) 
			{
				this.acceleratorFactor = value;
			}
			else if (entryId == 6) 
			{
				this.decceleratorFactor = value;
			}
			else if (entryId == 7) 
			{
				this.stopFactor = value;
			}
		}


		/// <summary>
		/// Entries 2 to 7 match SetInt. The agent id (entry 0) can only come through SetInt.
		/// </summary>
		public override void SetFloat(int entryId, float value)
		{
			if (entryId == 2) 
			{
				this.newMaxSpeed = value;
			}
			else if (entryId == 3) 
			{
				this.newTargetSpeed = value;
			}
			else if (entryId == 4) 
			{
				this.angularSpeed = value;
			}
			else if (entryId == 5) 
			{
				this.acceleratorFactor = value;
			}
			else if (entryId == 6) 
			{
				this.decceleratorFactor = value;
			}
			else if (entryId == 7) 
			{
				this.stopFactor = value;
			}
		}



		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel playerModel = service.GetModel<PlayerModel>();

			// With no id, actorKey is read from the map without a ContainsKey check, so it must
			// already be registered there. With an id, GetAgentById may give null, which is
			// checked below.
			Agent agent = _agentId != -1 ? playerModel.environment.GetAgentById ((uint)_agentId) : service.keyToAgent[actorKey];

			if(agent != null)
			{
				LocomotionModule locomotionModule = agent.GetModule<LocomotionModule>();

				if(locomotionModule != null)
				{
					// Each block is independent. For example, with only changeMaxSpeed and
					// changeStopFactor true, just maxSpeed and stopFactor are written.
					if (changeMaxSpeed)
					{
						locomotionModule.engine.maxSpeed = this.newMaxSpeed;
					}

					if (changeTargetSpeed) 
					{
						locomotionModule.engine.targetSpeed = this.newTargetSpeed;
					}

					if (changeAcceleratorFactor) 
					{
						locomotionModule.engine.accelerationFactor = this.acceleratorFactor;
					}

					if (changeAngularSpeed) 
					{
						locomotionModule.engine.angularSpeed = this.angularSpeed;
					}

					if (changeDecceleratorFactor) 
					{
						locomotionModule.engine.deccelerationFactor = this.decceleratorFactor;
					}

					if (changeStopFactor) 
					{
						locomotionModule.engine.stopFactor = this.stopFactor;
					}
				}
			}

			// Terminate fires whether or not an agent or locomotion module was found, so the
			// scenario moves past this node either way.
			actionTerminate.Execute(new Tuple<int,int>(0,  nodeId));
		}
	}
}
