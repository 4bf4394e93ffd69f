using Assets.Source.Service;
using Assets.Source.Type.Enum;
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
	public class MoveActorScenarioNode : ScenarioNode
	{
		public MoveType moveType;
		public Vector3 position;
		public bool fitTerrain;
		public MapEnum map;

		private int _agentId = -1;
		private int _nodeId;
		private LocomotionModule _locomotion;

		public MoveActorScenarioNode()
		{
			_scenarioType = ScenarioType.MOVE_ACTOR;
		}

		public static Nodable Create()
		{
			MoveActorScenarioNode node = new MoveActorScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.MOVE_ACTOR;
			return nodable;
		}

		public override void SetInt(int entryId, int value)
		{
			_agentId = value;
		}

		public override void SetVector3(int entryId, Vector3 value)
		{
			position = value;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_nodeId = nodeId;
			Agent agent = service.GetModel<PlayerModel>().environment.GetAgentById((uint)_agentId);
			if (agent == null)
			{
				actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
				return;
			}
			if (moveType == MoveType.TELEPORT)
			{
				agent.actor.gameObject.transform.position = position;
				actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
			}
			else
			{
				_locomotion = agent.GetModule<LocomotionModule>();
				_locomotion.changed.Bind(AgentMovedHandler);
				_locomotion.MoveTo(position);
			}
		}

		private void AgentMovedHandler(Environment environment)
		{
			if (!_locomotion.moving)
			{
				_locomotion.changed.Unbind(AgentMovedHandler);
				actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
			}
		}

		public override void Clean(AbstractQuest quest)
		{
			if (_locomotion != null)
			{
				_locomotion.changed.Unbind(AgentMovedHandler);
				_locomotion = null;
			}
			_agentId = -1;
		}
	}
}
