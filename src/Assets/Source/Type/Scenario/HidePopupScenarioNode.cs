/*
 * Closes a popup: Execute calls PopView on the popup manager and then fires output 0 in the same
 * call.
 */
using Prisaro.Type.Enum;
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using Assets.Source.Type.Enum;
using Assets.Source.Service;

using Ownion.Event;
using Ownion.Context;
using QuestTool.Scenario;
namespace Assets.Source.Type.Scenario
{
    public class HidePopupScenarioNode : ScenarioNode
    {

        /// <summary>
        /// Defaults to CHOICE; Execute calls PopView with no argument.
        /// </summary>
        public PopUpNames popup = PopUpNames.CHOICE;

        public HidePopupScenarioNode()
        {
            _scenarioType = ScenarioType.HIDE_POPUP;
        }

        public static Nodable Create()
        {
            var data = new HidePopupScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)UIScenarioEnum.HIDE_POPUP;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            UIManager.PopupManager.instance.PopView();
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }

    }
}
