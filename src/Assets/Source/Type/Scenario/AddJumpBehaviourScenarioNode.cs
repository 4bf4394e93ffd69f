using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class AddJumpBehaviourScenarioNode : ScenarioNode
	{
		public AddJumpBehaviourScenarioNode()
		{
			_scenarioType = ScenarioType.JUMP_BEHAVIOUR;
		}

		public static Nodable Create()
		{
			AddJumpBehaviourScenarioNode node = new AddJumpBehaviourScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.JUMP_BEHAVIOUR;
			return nodable;
		}
	}
}
