/*
 * Hides three highlight parts of the UI (the exclamation circle, the down arrow with exclamation
 * and the right arrow) through the unique UI part manager. Execute then fires output 0 at once.
 * Clean does nothing because the node keeps no state.
 */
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
    public class HideHighlightUIScenarioNode : ScenarioNode
    {

        public HideHighlightUIScenarioNode()
        {
            _scenarioType = ScenarioType.HIDE_HIGHTLIGHT;
        }

        public static Nodable Create()
        {
            var data = new HideHighlightUIScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)UIScenarioEnum.HIDE_HIGHLIGHT;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {

            UIManager.UniqueUIPartManager.instance.HideUniqueRectTransform((int)UIPartEnums.CIRCLE_EXCLAMATION);
            UIManager.UniqueUIPartManager.instance.HideUniqueRectTransform((int)UIPartEnums.ARROW_DOWN_EXCLAMATION);
            UIManager.UniqueUIPartManager.instance.HideUniqueRectTransform((int)UIPartEnums.ARROW_RIGHT);
            // Output 0 fires in the same call, right after the three hide requests.
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }
        public override void Clean(QuestTool.Type.AbstractQuest quest)
        {

        }
    }
}
