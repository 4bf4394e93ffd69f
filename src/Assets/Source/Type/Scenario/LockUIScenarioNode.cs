/*
 * Restricts input to a single interactive UI part through UIModel's UI lock. If the part is
 * already registered Execute locks onto it and completes; otherwise it waits on the part-added
 * signal, then locks and completes when the matching part arrives. Clean releases the lock and any
 * pending subscription.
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
using UnityEngine.UI;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class LockUIScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        public Assets.Source.Type.Enum.InteractiveUIEnum uiPart;

        private UIModel     _uiModel;
        /// <summary>
        /// Kept for the deferred completion reported from UIPartAddedHandler.
        /// </summary>
        private int         _nodeId = -1;

        public static Nodable Create ()
        {
            LockUIScenarioNode node = new LockUIScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.LOCK_UI;
            return nodable;
        }

        public LockUIScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.LOCK_UI;
        }

        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            this._uiModel   = service.GetModel<UIModel>();
            this._nodeId    = nodeId;

            // In both branches the lock is set before completion is reported, so following nodes
            // run with the part already locked.
            if (this._uiModel.UIPartExists(this.uiPart))
            {
                this._uiModel.ActiveLockUI(this.uiPart);
                this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, nodeId));
            }
            else
            {
                this._uiModel.interactivePartAdded.Bind(this.UIPartAddedHandler);
            }
        }

        private void UIPartAddedHandler (InteractiveUIEnum newPart)
        {
            if (newPart == this.uiPart)
            {
                // Unbinding first stops a later registration of the same part from locking and
                // completing a second time.
                this._uiModel.interactivePartAdded.Unbind(this.UIPartAddedHandler);
                this._uiModel.ActiveLockUI(this.uiPart);
                this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));
            }
        }

        override public void Clean (AbstractQuest quest)
        {
            if (this._uiModel != null)
            {
                // A set onlyActivableUIPart is taken as a lock being in force, so FreeUILock is
                // skipped when nothing is locked.
                if (this._uiModel.onlyActivableUIPart != null)
                    this._uiModel.FreeUILock();

                if (this._uiModel.interactivePartAdded.HasCallback(this.UIPartAddedHandler))
                    this._uiModel.interactivePartAdded.Unbind(this.UIPartAddedHandler);
            }
        }
    }
}
