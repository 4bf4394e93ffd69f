/*
 * Opens a popup through PopupManager and maps the user's answer to node outcomes. Execute pushes
 * the chosen popup, binds its validate and cancel signals and immediately reports outcome 0;
 * validating later reports outcome 1 and cancelling outcome 2.
 */
using UnityEngine;
using Avocadow.NodalEditor;
using Ownion.Event;
using UIManager;
using Assets.Source.Service;
using Assets.Source.View.Menu;
using Assets.Source.Type.Enum;
using UIManager.InputSystem;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Avocadow.Type;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class ShowPopupScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        public Prisaro.Type.Enum.PopUpNames popup;

        private int _nodeId = -1;

        public static Nodable Create ()
        {
            ShowPopupScenarioNode node = new ShowPopupScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.SHOW_POPUP;
            return nodable;
        }

        public ShowPopupScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.SHOW_POPUP;
            // New nodes default to the CHOICE popup.
            this.popup = Prisaro.Type.Enum.PopUpNames.CHOICE;
        }

        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            // The popup enum's integer value is the id passed to PushView.
            AbstractPopupView popupView = PopupManager.instance.PushView((int) this.popup);
            this._nodeId = nodeId;
            popupView.validateSignal.Bind(this.ValidateHandler);
            popupView.cancelSignal.Bind(this.CancelHandler);
            // Outcome 0 fires right after the popup is pushed, before the user answers, so
            // whatever is wired to it runs while the popup is still open.
            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));
        }

        private void ValidateHandler (int id)
        {
            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(1, this._nodeId));
        }

        private void CancelHandler (int id)
        {
            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(2, this._nodeId));
        }
    }
}
