/*
 * Shows or hides an NPC by activating or deactivating its game object. Execute looks for the
 * target by agent id first, then by key in the agent map. If neither gives an agent with an actor,
 * it falls back to a plain actor object stored under the key. Terminate index 0 fires whether or
 * not a target was found.
 */
using System;

using QuestTool.Scenario;
using QuestTool.Type;
using QuestTool.Enum;

using Prisaro.Model;

using Assets.Source.Service;

using Ownion.Context;
using Avocadow.Type;
using Avocadow.AI.Core.Msa;
using Avocadow.NodalEditor;


namespace Assets.Source.Type.Scenario
{
	public class ChangeNPCVisibilityScenarioNode : ScenarioNode
	{
		public bool visibility = true;

		/// <summary>
		/// -1 means unset and skips the id lookup. It is set through SetInt entry 0.
		/// </summary>
		private int _agentId = -1;

		/// <summary>
		/// Empty means unset. It is set through SetString entry 0.
		/// </summary>
		private string _key = string.Empty;


		public ChangeNPCVisibilityScenarioNode()
		{
			this.visibility = true;


			this._scenarioType = ScenarioType.CHANGE_NPC_VISIBILITY;
		}			


		public static Nodable Create()
		{
			ChangeNPCVisibilityScenarioNode decorated = new ChangeNPCVisibilityScenarioNode();

			Nodable n = new Nodable();

			n.decorated = decorated;

			decorated.type = 77;

			return n;
		}


		public override void SetInt(int entryId, int value)
		{
			if(entryId == 0)
			{
				_agentId = value;
			}
		}


		public override void SetString(int entryId, string value)
		{
			if(entryId == 0)
			{
				_key = value;
			}
		}


		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel playerModel = service.GetModel<PlayerModel>();

			Agent agent = _agentId == -1 ? null : playerModel.environment.GetAgentById((uint)_agentId);


			// ContainsKey guards the lookup, so an unknown key leaves agent null.
			if(agent == null && _key != string.Empty && service.keyToAgent.ContainsKey(_key))
			{
				agent = service.keyToAgent[_key];
			}


			// An agent without an actor also falls through to the key-to-actor branch.
			if(agent != null && agent.actor != null)
			{
				agent.actor.gameObject.SetActive(visibility);
			}
			else if(_key != string.Empty && service.keyToActor.ContainsKey(_key))
			{
				service.keyToActor[_key].SetActive(visibility);
			}


			actionTerminate.Execute(new Tuple<int,int>(0, nodeId));
		}


		public override void Clean (AbstractQuest quest)
		{
		}
	}
}
