/*
 * Releases UIModel's UI lock, the one ActiveLockUI sets, and reports outcome 0 at once. The node
 * keeps no state, so Clean has nothing to undo.
 */
using System;
using Ownion;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Type.Enum;
using Assets.Source.Service;
using Ownion.Event;
using Prisaro.Event;
using Assets.Source.Type.Enum;
using Prisaro.Model;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class UnlockUIScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        public static Nodable Create ()
        {
            UnlockUIScenarioNode node = new UnlockUIScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.UNLOCK_UI;
            return nodable;
        }

        public UnlockUIScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.UNLOCK_UI;
        }

        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            UIModel model = service.GetModel<UIModel>();
            // FreeUILock is called without the onlyActivableUIPart check that
            // LockUIScenarioNode.Clean performs first.
            model.FreeUILock();
            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, nodeId));
        }

        override public void Clean (AbstractQuest quest)
        {

        }
    }
}
