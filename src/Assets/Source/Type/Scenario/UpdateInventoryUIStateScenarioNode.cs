/*
 * Sets the main and sub state of one inventory screen in the InventoryUIModel, then completes at
 * once. The inventoryType picks which pair of model fields receives inventoryMainState and
 * inventorySubState: the customization pair, the gift box pair or the store pair. Nothing is
 * restored afterwards, so the states stay as written.
 */
using Assets.Source.Service;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using Prisaro.Type;
using Ownion.Context;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class UpdateInventoryUIStateScenarioNode : ScenarioNode
    {
        public UpdateInventoryUIStateScenarioNode()
        {
        }

        public InventoryUIType inventoryType { get; set; }
        public InventoryUIMainState inventoryMainState { get; set; }
        public InventoryUISubState inventorySubState { get; set; }

        public static Nodable Create()
        {
            var target = new UpdateInventoryUIStateScenarioNode();
            var nodable = new Nodable();

            target.type = (int) ScenarioType.UPDATE_INVENTORY_UI_STATE;
            nodable.decorated = target;

            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            var appModel = service.GetModel<ApplicationModel>();
            var inventoryModel = service.GetModel<InventoryUIModel>();

            // A value outside the three enum members changes nothing, but completion is still
            // reported.
            switch (inventoryType)
            {
                case InventoryUIType.CUSTOMIZATION:
                    inventoryModel.inventoryMainState = inventoryMainState;
                    inventoryModel.inventorySubState = inventorySubState;
                    break;

                case InventoryUIType.GIFT_BOX:
                    inventoryModel.giftBoxMainState = inventoryMainState;
                    inventoryModel.giftBoxSubState = inventorySubState;
                    break;

                case InventoryUIType.STORE:
                    inventoryModel.storeMainState = inventoryMainState;
                    inventoryModel.storeSubState = inventorySubState;
                    break;
            }

            actionTerminate.Execute(new Tuple<int, int>((int)TerminateType.COMPLETE, nodeId));
        }

        /// <summary>
        /// Selects which screen's state pair Execute writes.
        /// </summary>
        public enum InventoryUIType
        {
            CUSTOMIZATION,
            GIFT_BOX,
            STORE,
        }
        
    }

}
