using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class AddBridgeBehaviourScenarioNode : ScenarioNode
	{
		public AddBridgeBehaviourScenarioNode()
		{
			_scenarioType = ScenarioType.BRIDGE_BEHAVIOUR;
		}

		public static Nodable Create()
		{
			AddBridgeBehaviourScenarioNode node = new AddBridgeBehaviourScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.BRIDGE_BEHAVIOUR;
			return nodable;
		}
	}
}
