using Assets.Source.Service;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
	public class LookAtScenarioNode : ScenarioNode
	{
		private int _agentId = -1;
		private Vector3 _target;

		public LookAtScenarioNode()
		{
			_scenarioType = ScenarioType.LOOK_AT;
		}

		public static Nodable Create()
		{
			LookAtScenarioNode node = new LookAtScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.LOOK_AT;
			return nodable;
		}

		public override void SetInt(int entryId, int value)
		{
			_agentId = value;
		}

		public override void SetVector3(int entryId, Vector3 value)
		{
			_target = value;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			Agent agent = service.GetModel<PlayerModel>().environment.GetAgentById((uint)_agentId);
			if (agent != null)
			{
				agent.GetModule<LocomotionModule>().LookAt(_target);
			}
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
