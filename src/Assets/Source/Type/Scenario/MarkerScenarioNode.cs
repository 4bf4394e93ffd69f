using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class MarkerScenarioNode : ScenarioNode
	{
		public string marker;

		public MarkerScenarioNode()
		{
			_scenarioType = ScenarioType.MARKER;
		}

		public static Nodable Create()
		{
			MarkerScenarioNode node = new MarkerScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.MARKER;
			return nodable;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			assignStringValue.Execute(new Tuple<int, int, string>(0, nodeId, marker));
		}
	}
}
