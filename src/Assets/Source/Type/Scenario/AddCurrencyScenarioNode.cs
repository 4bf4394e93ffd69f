using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Type.Enum;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class AddCurrencyScenarioNode : ScenarioNode
	{
		public int softCurrency;
		public int hardCurrency;

		public AddCurrencyScenarioNode()
		{
			_scenarioType = ScenarioType.ADD_CURRENCY;
		}

		public static Nodable Create()
		{
			AddCurrencyScenarioNode node = new AddCurrencyScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.ADD_CURRENCY;
			return nodable;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			service.Dispatcher.Dispatch(new CurrencyEvent(CurrencyEvent.CHANGE, softCurrency, hardCurrency, SourceType.QUEST, quest.uid));
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
