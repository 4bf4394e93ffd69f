/*
 * Hides a single unique UI element. element chooses which kind (text, image or button), and the
 * matching id field names the element, cast to uint for its manager. Output 0 fires afterwards in
 * every case.
 */
using UnityEngine;
using Avocadow.Type;
using Avocadow.NodalEditor;
using Prisaro.Type.Enum;

using Prisaro.Event;
using Ownion.Type.Enum;

using Assets.Source.Type.HUD;
using Assets.Source.Type.Enum;
using Assets.Source.Service;

using Ownion.Context;
using QuestTool.Scenario;

namespace Assets.Source.Type.Scenario
{
    public class HideUIScenarioNode : ScenarioNode
    {
        /// <summary>
        /// Only TEXT, IMAGE and BUTTON hide something. Any other value skips the hiding, yet output
        /// 0 still fires.
        /// </summary>
        public UIElementEnum element;
        public UniqueTextId text = UniqueTextId.TIMER;
        public UniqueImageId image = UniqueImageId.CHALLENGE_SEPARATOR;
        /// <summary>
        /// No initializer, so this holds the enum's zero value until it is set.
        /// </summary>
        public UniqueButtonId button;

        public HideUIScenarioNode()
        {
            _scenarioType = ScenarioType.HIDE_UI;
        }

        public static Nodable Create()
        {
            var data = new HideUIScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)UIScenarioEnum.HIDE_UI;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            if (element == UIElementEnum.TEXT)
            {
                UIManager.UniqueTextManager.instance.HideUniqueText((uint)text);
            }
            else if (element == UIElementEnum.IMAGE)
            {
                UIManager.UniqueImageManager.instance.HideUniqueImage((uint)image);
            }
            else if (element == UIElementEnum.BUTTON)
            {
                UIManager.UniqueButtonManager.instance.HideUniqueButton((uint)button);
            }
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }
        public override void Clean(QuestTool.Type.AbstractQuest quest)
        {

        }
    }
}
