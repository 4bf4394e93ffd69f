/*
 * Sends the configured world position as a Vector3 on output 0. The value is copied from position
 * into a tuple shared by every instance of this class each time Execute runs. No actionTerminate
 * signal is fired.
 */
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using Assets.Source.Type.Enum;
using Assets.Source.Service;

using Ownion.Context;

namespace QuestTool.Scenario
{
    public class WorldPositionScenarioNode : ScenarioNode
    {
        /// <summary>
        /// This tuple is shared by all instances, so its contents change with each Execute;
        /// listeners should read it during the call.
        /// </summary>
        private static Tuple<int, int, Vector3> resultTuple = new Tuple<int, int, Vector3>(0, 0, new Vector3());
        public WorldPositionScenarioNode()
        {
            position = new Vector3();
            name = string.Empty;
            // The default map is COAST and fitTerrain defaults to true; Execute does not read
            // either field.
            map = MapEnum.COAST;
            fitTerrain = true;
            _scenarioType = ScenarioType.WORLD_POSITION;
        }

        public Vector3 position { get; set; }

        public string name { get; set; }

        public bool fitTerrain { get; set; }

        public MapEnum map { get; set; }

        public static Nodable Create()
        {
            var data = new WorldPositionScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)QuestToolEnum.WORLD_POSITION;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            resultTuple.Set(0, nodeId, position);
            assignVector3Value.Execute(resultTuple);
        }
    }

}
