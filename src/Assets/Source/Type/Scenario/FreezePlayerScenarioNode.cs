/*
 * Stops the player by dispatching a full-brake event and then a freeze event, both carrying true,
 * and completes on output 0 at once. The node holds no state, so nothing in it reverses the
 * freeze.
 */
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Event;
using Assets.Source.Service;
using Prisaro.Event;
using QuestTool.Scenario;
using QuestTool.Type;
using Ownion.Event;

namespace Assets.Source.Type.Scenario
{
	public class FreezePlayerScenarioNode : ScenarioNode
	{
		public FreezePlayerScenarioNode() : base()
		{
			_scenarioType = ScenarioType.FREEZE;
		}

		public static Nodable Create()
		{
			FreezePlayerScenarioNode node = new FreezePlayerScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.FREEZE_PLAYER;
			return nodable;
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			service.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.START_BRAKE_FULL, true));
			service.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, true));
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
	}
}
