using System.Collections.Generic;
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Type.Enum;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class AddItemScenarioNode : ScenarioNode
	{
		public uint itemId;
		public uint quantity;

		public AddItemScenarioNode()
		{
			quantity = 1;
			_scenarioType = ScenarioType.ADD_ITEM;
		}

		public static Nodable Create()
		{
			AddItemScenarioNode node = new AddItemScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.ADD_ITEM;
			return nodable;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			List<uint> items = new List<uint>();
			for (uint i = 0; i < quantity; i++)
			{
				items.Add(itemId);
			}
			service.Dispatcher.Dispatch(new PlayerItemEvent(InventoryEvent.ADD_ITEM, items, SourceType.QUEST, quest.uid));
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
