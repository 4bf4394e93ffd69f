/*
 * Reports the active main quest of the current scene. Execute gets the quest model copy keyed by
 * the map model's sceneId, then sends the id of the active main quest, or -1 when none is active,
 * on output 0.
 */
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

namespace QuestTool.Scenario
{
    public class PlayerQuestScenarioNode : ScenarioNode
    {
        public PlayerQuestScenarioNode()
        {
            _scenarioType = ScenarioType.PLAYER_QUEST;
        }

        public static Nodable Create()
        {
            var data = new PlayerQuestScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)QuestToolEnum.PLAYER_QUEST;
            return nodable;
        }

        public override void Execute(Assets.Source.Service.ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            var map = service.GetModel<Prisaro.Model.MapModel>();
            var qm = service.GetDuplicate<Prisaro.Model.QuestModel>(map.sceneId);
            if(qm.mainQuestActive != null)
            {
                // Only a value is sent; this node never fires actionTerminate.
                assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, qm.mainQuestActive.mainQuestId));
            }else
            {
                // -1 stands for "no active main quest", so consumers can tell it apart from a real
                // id.
                assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, -1));
            }
        }
    }

}
