/*
 * Lets the player move again by dispatching the player freeze event with the value false, then
 * reports the step complete in the same call. The node keeps no state between calls and does not
 * override Clean, so there is nothing of its own to undo.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Ownion.Event;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class UnfreezePlayerScenarioNode : ScenarioNode
    {
        public UnfreezePlayerScenarioNode()
        {
            _scenarioType = ScenarioType.UNFREEZE;
        }

        public static Nodable Create()
        {
            var target = new UnfreezePlayerScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = target;

            target.type = (int) ScenarioType.UNFREEZE;

            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            service.Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));
            actionTerminate.Execute(new Tuple<int, int>((int)TerminateType.COMPLETE, nodeId));
        }
    }
}
