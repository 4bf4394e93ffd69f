/*
 * Branches on the current map. Control leaves not through a fixed exit but through the exit whose
 * index equals the id of the current map graph node's content.
 */
using Assets.Source.Service;
using Ownion;
using QuestTool.QuestView;
using QuestTool.Scenario;
using QuestTool.Type;
using Avocadow;
using Avocadow.ExpressionParser;
using Avocadow.HFSM;
using Avocadow.NodalEditor;
using Avocadow.Type;
using System;
using OwnionNode = Ownion.Node;
using Avocadow.Helper;
using Prisaro.Model;

namespace Assets.Source.Type.Scenario {
    public class MapScenarioNode : ScenarioNode {
        public MapScenarioNode() : base() {
            _scenarioType = ScenarioType.MAP;
        }

        public static Nodable Create() {
            MapScenarioNode ssn = new MapScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.CHANGE_MAP;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            MapModel mapModel = service.GetModel<MapModel>();
            // Example: a content id of 2 fires exit 2, so different maps fire different exits from
            // the same node.
            actionTerminate.Execute(new Tuple<int, int>(mapModel.CurrentMapGraphNode().Content.id, nodeId));
        }
    }
}
