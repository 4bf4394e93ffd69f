/*
 * Makes one shared unique text, image or button visible, chosen by element. For each kind Execute
 * checks whether the manager already holds the id; if so it shows it at once, otherwise it
 * subscribes to the manager's added signal and waits for that id. Showing reports outcome 0 and
 * drops the subscription; for buttons a click listener also reports outcome 1 on each click, or
 * only on the first when triggerOnce is set. Clean hides the element and removes the click
 * listener and any pending subscription.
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
using UnityEngine;
using UnityEngine.UI;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class ShowUIScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        /// <summary>
        /// Selects which of text, image or button is used; a value matching none of the three makes
        /// Execute do nothing and report no outcome.
        /// </summary>
        public UIElementEnum                            element;
        public Prisaro.Type.Enum.UniqueTextId         text   = Prisaro.Type.Enum.UniqueTextId.TIMER;
        public Prisaro.Type.Enum.UniqueImageId        image  = Prisaro.Type.Enum.UniqueImageId.CHALLENGE_SEPARATOR;
        public Prisaro.Type.Enum.UniqueButtonId       button;
        /// <summary>
        /// When true the click listener removes itself after the first click, so outcome 1 is
        /// reported at most once.
        /// </summary>
        public bool                                   triggerOnce = true;
        public bool                                   keepListeners;
        private int                                   _nodeId = -1;
        private Button                                _button;

        public static Nodable Create ()
        {
            ShowUIScenarioNode node = new ShowUIScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.SHOW_UI;
            return nodable;
        }

        public ShowUIScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.SHOW_UI;
        }

        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            this._nodeId = nodeId;
            if (this.element == UIElementEnum.TEXT)
            {
                this.ShowUniqueText((uint)this.text);
            }
            else if (this.element == UIElementEnum.IMAGE)
            {
                this.ShowUniqueImage((uint) this.image);
            }
            else if (this.element == UIElementEnum.BUTTON)
            {
                this.ShowUniqueButton((uint) this.button);
            }
        }

        private void ShowUniqueText (uint id)
        {
            if (!UniqueTextManager.instance.HasUniqueText(id))
            {
                UniqueTextManager.instance.uniqueTextAdded.Bind(this.UniqueTextAddedHandler);
            }
            else
            {
                // Calling the handler directly reuses the same id check and show path as the
                // deferred case.
                this.UniqueTextAddedHandler(id);
            }
        }

        private void UniqueTextAddedHandler (uint id)
        {
            // The added signal fires for every registered text, so other ids are ignored and the
            // subscription stays.
            if (id == (uint) this.text)
            {
                UniqueTextManager.instance.ShowUniqueText(id);
                this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));
                // Unbinding after showing stops a later re-registration of the same id from
                // completing the node again; when reached directly nothing is bound and
                // UnbindCallbacks changes nothing.
                this.UnbindCallbacks();
            }
        }

        private void ShowUniqueImage (uint id)
        {
            if (!UniqueImageManager.instance.HasUniqueImage(id))
            {
                UniqueImageManager.instance.uniqueImageAdded.Bind(this.UniqueImageAddedHandler);
            }
            else
            {
                this.UniqueImageAddedHandler(id);
            }
        }

        private void UniqueImageAddedHandler (uint id)
        {
            if (id == (uint) this.image)
            {
                UniqueImageManager.instance.ShowUniqueImage(id);
                this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));
                this.UnbindCallbacks();
            }
        }

        private void ShowUniqueButton (uint id)
        {
            if (!UniqueButtonManager.instance.HasUniqueButton(id))
            {
                UniqueButtonManager.instance.uniqueButtonAdded.Bind(this.UniqueButtonAddedHandler);
            }
            else
            {
                this.UniqueButtonAddedHandler(id);
            }
        }

        private void UniqueButtonAddedHandler (uint id)
        {
            if (id == (uint) this.button)
            {
                this._button = UniqueButtonManager.instance.ShowUniqueButton(id, this.keepListeners);
                // The returned Button is kept in _button so ButtonClickHandler and Clean can
                // remove this listener later.
                this._button.onClick.AddListener(this.ButtonClickHandler);
                this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, this._nodeId));
                this.UnbindCallbacks();
            }
        }

        public void ButtonClickHandler ()
        {
            if (this.triggerOnce)
            {
                // Without triggerOnce the listener stays, and every further click reports outcome
                // 1 again.
                this._button.onClick.RemoveListener(this.ButtonClickHandler);
            }
            actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(1, this._nodeId));
        }

        override public void Clean (AbstractQuest quest)
        {
            if (this.element == UIElementEnum.TEXT)
            {
                UniqueTextManager.instance.HideUniqueText((uint)this.text);  
            }
            else if (this.element == UIElementEnum.IMAGE)
            {
                UniqueImageManager.instance.HideUniqueImage((uint) this.image);
            }
            else if (this.element == UIElementEnum.BUTTON)
            {
                UniqueButtonManager.instance.HideUniqueButton((uint) this.button);
                // _button stays null when the button never appeared, so the listener removal is
                // skipped then.
                if (this._button != null)
                {
                    this._button.onClick.RemoveListener(this.ButtonClickHandler);
                }
            }

            this.UnbindCallbacks();
        }

        private void UnbindCallbacks ()
        {
            // Each signal is checked only for the kind this node uses, and the HasCallback guards
            // leave repeated calls from Clean and the added handlers without effect.
            if (this.element == UIElementEnum.TEXT && UniqueTextManager.instance.uniqueTextAdded.HasCallback(this.UniqueTextAddedHandler))
            {
                UniqueTextManager.instance.uniqueTextAdded.Unbind(this.UniqueTextAddedHandler);
            }

            if (this.element == UIElementEnum.IMAGE && UniqueImageManager.instance.uniqueImageAdded.HasCallback(this.UniqueImageAddedHandler))
            {
                UniqueImageManager.instance.uniqueImageAdded.Unbind(this.UniqueImageAddedHandler);
            }

            if (this.element == UIElementEnum.BUTTON && UniqueButtonManager.instance.uniqueButtonAdded.HasCallback(this.UniqueButtonAddedHandler))
            {
                UniqueButtonManager.instance.uniqueButtonAdded.Unbind(this.UniqueButtonAddedHandler);
            }
        }
    }
}
