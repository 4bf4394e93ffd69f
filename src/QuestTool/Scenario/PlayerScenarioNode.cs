/*
 * Sends the player's agent id as an int on output 0. The id is read from the player model each
 * time Execute runs.
 */
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using Prisaro.Service;
using Assets.Source.Type.Enum;

using Ownion.Context;

namespace QuestTool.Scenario
{
    public class PlayerScenarioNode : ScenarioNode
    {
        /// <summary>
        /// One tuple is shared by every PlayerScenarioNode and overwritten on each Execute, so
        /// listeners should read it during the call.
        /// </summary>
        private static Tuple<int, int, int> resultTuple = new Tuple<int, int, int>(0,0,0);

        public PlayerScenarioNode()
        {
            _scenarioType = ScenarioType.PLAYER;
        }

        public static Nodable Create()
        {
            var data = new PlayerScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)QuestToolEnum.PLAYER;
            return nodable;
        }

        public override void Execute(Assets.Source.Service.ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            var playerModel = service.GetModel<Prisaro.Model.PlayerModel>();
            // The id is cast to int to fit the int value signal.
            resultTuple.Set(0, nodeId, (int)playerModel.agent.id);
            assignIntValue.Execute(resultTuple);
        }
    }
}
