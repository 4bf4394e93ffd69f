/*
 * Blocks paging of the item panel by disabling its input zones while the node is active. Execute
 * disables every zone currently listed in the input model, subscribes so zones added later are
 * disabled too, and reports outcome 0 at once; the block persists after completion until Clean
 * re-enables the listed zones and drops the subscription.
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
using UIManager;
using UIManager.InputSystem;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class LockItemPanelPagingScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        private InputModel _inputModel;

        public static Nodable Create ()
        {
            LockItemPanelPagingScenarioNode node = new LockItemPanelPagingScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.LOCK_ITEM_PANEL_PAGING;
            return nodable;
        }

        public LockItemPanelPagingScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.LOCK_ITEM_PANEL_PAGING;
        }

        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            this._inputModel = service.GetModel<InputModel>();
            for (int i = 0; i < this._inputModel.itemPanelActiveZoneIds.Count; i++)
            {
                InputEngine.instance.DisableInputZone(this._inputModel.itemPanelActiveZoneIds[i]);
            }

            // Zones registered after Execute would otherwise stay enabled, so the handler disables
            // each new one as it is announced.
            this._inputModel.itemPanelZoneAdded.Bind(this.ItemPanelZoneAddedHandler);

            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, nodeId));
        }

        private void ItemPanelZoneAddedHandler (int id)
        {
            InputEngine.instance.DisableInputZone(id);
        }

        override public void Clean (AbstractQuest quest)
        {
            // Only zones present in the list when Clean runs are re-enabled.
            for (int i = 0; i < this._inputModel.itemPanelActiveZoneIds.Count; i++)
            {
                InputEngine.instance.EnableInputZone(this._inputModel.itemPanelActiveZoneIds[i]);
            }

            this._inputModel.itemPanelZoneAdded.Unbind(this.ItemPanelZoneAddedHandler);
        }
    }
}
