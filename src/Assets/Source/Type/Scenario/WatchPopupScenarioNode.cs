/*
 * Watches the popup manager for one chosen popup and reports output 0 when it is shown and output
 * 1 when it is hidden, each only once. Execute binds both signals, and each handler unbinds itself
 * on its first match. Clean removes whichever handler is still bound, then calls the base cleanup.
 */
using Assets.Source.Service;
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Type.Enum;
using QuestTool.Scenario;
using QuestTool.Type;
using UIManager;
using UIManager.DialogUI;

namespace Assets.Source.Type.Scenario
{
	public class WatchPopupScenarioNode : ScenarioNode
	{
		public PopUpNames popup = PopUpNames.CHOICE;
        private int _nodeId = -1;
		public WatchPopupScenarioNode() 
			: base()
		{ 
			this._scenarioType = ScenarioType.WATCH_POPUP; 
		}

        #region static methods
		public static Avocadow.NodalEditor.Nodable Create()
		{
			var node = new WatchPopupScenarioNode ();
			var nodable = new Avocadow.NodalEditor.Nodable();
			nodable.decorated = node;
			node.type = 95;
			return nodable;
		}
        #endregion

        #region public
        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
            PopupManager.instance.popupShown.Bind(PopupShownHandler);
            PopupManager.instance.popupHidden.Bind(PopupHiddenHandler);
            _nodeId = nodeId;
        }

        /// <summary>
        /// Compares the view id with the popup enum cast to int; shown events for other views are
        /// ignored and leave the handler bound.
        /// </summary>
        private void PopupShownHandler(int viewId)
        {
            if (viewId == (int)popup)
            {
                PopupManager.instance.popupShown.Unbind(PopupShownHandler);
                actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
            }
        }

        /// <summary>
        /// Same scheme as the shown handler, reporting output 1 on the first hide of the chosen
        /// popup.
        /// </summary>
        private void PopupHiddenHandler(int viewId)
        {
            if(viewId == (int)popup)
            {
                PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
                actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
            }
        }

        /// <summary>
        /// The HasCallback checks let Clean run after one or both handlers have already unbound
        /// themselves.
        /// </summary>
        public override void Clean (AbstractQuest quest)
		{
            if (PopupManager.instance.popupShown.HasCallback(PopupShownHandler))
            {
                PopupManager.instance.popupShown.Unbind(PopupShownHandler);
            }
            if (PopupManager.instance.popupHidden.HasCallback(PopupHiddenHandler))
            {
                PopupManager.instance.popupHidden.Unbind(PopupHiddenHandler);
            }
            base.Clean(quest);
        }
        #endregion


    }
}
