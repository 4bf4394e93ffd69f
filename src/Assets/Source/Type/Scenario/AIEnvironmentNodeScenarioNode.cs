using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class AIEnvironmentNodeScenarioNode : ScenarioNode
	{
		public bool pause;

		public AIEnvironmentNodeScenarioNode()
		{
			_scenarioType = ScenarioType.AI_ENVIRONMENT;
		}

		public static Nodable Create()
		{
			AIEnvironmentNodeScenarioNode node = new AIEnvironmentNodeScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.AI_ENVIRONMENT;
			return nodable;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			service.GetModel<PlayerModel>().environment.timeScale = pause ? 0f : 1f;
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
