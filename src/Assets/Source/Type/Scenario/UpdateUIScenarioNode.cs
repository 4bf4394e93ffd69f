/*
 * Changes the color or text of a unique text, image or button. The scenario feeds values through
 * SetColor, SetInt, SetFloat and SetString, which only store a pending color or formatted text;
 * Execute shows the element, applies whatever is pending, clears it and reports outcome 0. The
 * element's color at the first Execute is remembered and put back by Clean, which also hides the
 * element.
 */
using Avocadow.NodalEditor;
using Prisaro.Type.Enum;
using UnityEngine;
using Assets.Source.Service;
using Avocadow.Type;
using UIManager;
using UnityEngine.UI;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
    public class UpdateUIScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        public UIElementEnum            element;
        public Prisaro.Type.Enum.UniqueTextId  text    = Prisaro.Type.Enum.UniqueTextId.TIMER;
        public Prisaro.Type.Enum.UniqueImageId image   = Prisaro.Type.Enum.UniqueImageId.CHALLENGE_SEPARATOR;
        public Prisaro.Type.Enum.UniqueButtonId button;
        /// <summary>
        /// When set, integers given to SetInt are formatted as a time through StringFormatter
        /// instead of as plain digits.
        /// </summary>
        public bool                     timerBased;
        /// <summary>
        /// Wrapped around every incoming value; with prefix "x" and suffix "%", SetInt(5) yields
        /// "x5%" when not timer-based.
        /// </summary>
        public string                   prefix         = string.Empty;
        public string                   suffix         = string.Empty;

        private Color                   _color          = Color.white;
        /// <summary>
        /// Captured once, at the first Execute, so colors this node applies later are not taken for
        /// the original.
        /// </summary>
        private Color                   _originalColor  = Color.white;
        /// <summary>
        /// Empty means no text update is pending; a value that formats to an empty string with
        /// empty prefix and suffix is therefore never applied.
        /// </summary>
        private string                  _newText        = string.Empty;
        private bool                    _colorSet;
        private bool                    _colorInit;

        public static Nodable Create ()
        {
            UpdateUIScenarioNode node = new UpdateUIScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = node;
            node.type = (int) QuestTool.Scenario.ScenarioType.UPDATE_UI;
            return nodable;
        }

        public UpdateUIScenarioNode () 
        {
            this._scenarioType = QuestTool.Scenario.ScenarioType.UPDATE_UI;
        }

        /// <summary>
        /// The entry id is ignored; only the last color set before Execute is applied.
        /// </summary>
        override public void SetColor (int entryId, Color value)
        {
            this._color = value;
            this._colorSet = true;
        }

        override public void SetInt (int entryId, int value)
        {
            // Text values are dropped for image and button nodes.
            if (this.element == UIElementEnum.TEXT)
            {
                if (this.timerBased)
                    this._newText = this.prefix + StringFormatter.GetFormatedTime(value, true, false) + this.suffix;
                else
                    this._newText = this.prefix + value.ToString() + this.suffix;
            }
        }

        override public void SetFloat (int entryId, float value)
        {
            // The cast truncates toward zero, so 3.7 becomes 3 and -3.7 becomes -3.
            this.SetInt(entryId, (int) value);
        }

        override public void SetString (int entryId, string value)
        {
            if (this.element == UIElementEnum.TEXT)
            {
                this._newText = this.prefix + value + this.suffix;
            }
        }

        override public void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            Text    text = null;
            Image   image = null;

            if (this.element == UIElementEnum.TEXT)
            {
                text = UniqueTextManager.instance.ShowUniqueText((uint) this.text);
            }
            else if (this.element == UIElementEnum.IMAGE)
            {
                image = UniqueImageManager.instance.ShowUniqueImage((uint) this.image);
            }
            else if (this.element == UIElementEnum.BUTTON)
            {
                // Buttons are recolored through their Image component, which is also where their
                // original color is read from.
                image = UniqueButtonManager.instance.ShowUniqueButton((uint) this.button, true).GetComponent<Image>();
            }

            if (!this._colorInit)
            {
                this._originalColor     = this.element == UIElementEnum.TEXT ? text.color : image.color;
                this._colorInit         = true;
            }

            if (this._colorSet)
            {
                // The flag is cleared so each SetColor is applied once, not on every later
                // Execute.
                this._colorSet = false;
                if (this.element == UIElementEnum.TEXT)
                {
                    UniqueTextManager.instance.ChangeColorUniqueText((uint) this.text, this._color);
                }
                else if (this.element == UIElementEnum.IMAGE)
                {
                    UniqueImageManager.instance.ChangeColorUniqueImage((uint) this.image, this._color);
                }
                else if (this.element == UIElementEnum.BUTTON)
                {
                    UniqueButtonManager.instance.ChangeColorUniqueButton((uint) this.button, this._color);
                }
            }

            if (this.element == UIElementEnum.TEXT && !this._newText.Equals(string.Empty))
            {
                UniqueTextManager.instance.UpdateUniqueText((uint) this.text, this._newText);
                // Clearing the pending text means a later Execute without a new value leaves the
                // shown text unchanged.
                this._newText = string.Empty;
            }

            this.actionTerminate.Execute(new Avocadow.Type.Tuple<int, int>(0, nodeId));
        }

        override public void Clean (AbstractQuest quest)
        {
            if (this.element == UIElementEnum.TEXT)
            {
                UniqueTextManager.instance.HideUniqueText((uint) this.text);
                // Restoring _originalColor after hiding returns the element to the color it had
                // before this node first ran.
                UniqueTextManager.instance.ChangeColorUniqueText((uint) this.text, this._originalColor);
            }
            else if (this.element == UIElementEnum.IMAGE)
            {
                UniqueImageManager.instance.HideUniqueImage((uint) this.image);
                UniqueImageManager.instance.ChangeColorUniqueImage((uint) this.image, this._originalColor);
            }
            else if (this.element == UIElementEnum.BUTTON)
            {
                UniqueButtonManager.instance.HideUniqueButton((uint) this.button);
                UniqueButtonManager.instance.ChangeColorUniqueButton((uint) this.button, this._originalColor);
            }
        }
    }
}
