/*
 * Sends the id of the NPC tied to the running quest as an int on output 0. Story quests and
 * personality stamp quests are both handled, each through its own npc field. For any other quest
 * type, or a null quest, nothing is sent.
 */
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using QuestTool.Quest.PersonalityStamp;

using Assets.Source.Type.Enum;
using Assets.Source.Service;

using Ownion.Event;
using Ownion.Context;

using Prisaro.Type.Enum;
using Prisaro.Model;
namespace QuestTool.Scenario
{
    public class QuestNPCScenarioNode : ScenarioNode
    {
        /// <summary>
        /// One tuple is shared by every QuestNPCScenarioNode and overwritten on each Execute.
        /// </summary>
        private static Tuple<int, int, int> resultTuple = new Tuple<int, int, int>(0, 0, 0);

        public QuestNPCScenarioNode()
        {
            _scenarioType = ScenarioType.QUEST_NPC;
        }

        public static Nodable Create()
        {
            var data = new QuestNPCScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)QuestToolEnum.QUEST_NPC;
            return nodable;
        }

        public override void Execute(Assets.Source.Service.ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            var currentQuest = quest as Type.StoryQuest;
            var pSQuest = quest as PersonalityStampQuest;

            // The story quest case is checked first. A quest of any other type, or a null quest,
            // sends no value and no output, so any node that waits on it gets nothing.
            if (currentQuest != null)
            {
                resultTuple.Set(0, nodeId, (int)currentQuest.npc.id);
                assignIntValue.Execute(resultTuple);
            }
            else if(pSQuest != null)
            {
                resultTuple.Set(0, nodeId, (int)pSQuest.npc.id);
                assignIntValue.Execute(resultTuple);
            }

        }
    }
}
