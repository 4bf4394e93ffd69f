/*
 * Emits a world position as a Vector3 on output 0, taken either from an actor named by key or from
 * an agent named by id. A key set through SetString takes priority over an agent id set through
 * SetInt, and with neither the zero vector is used. The position can then be placed at terrain
 * height.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.Type;
using QuestTool.Type;
using System;
using Avocadow.AI.Core.Msa.Mock;
using Assets.Source.Service;
using Assets.Source.View.QuestView;
using Avocadow;
using Avocadow.NodalEditor;
using UnityEngine;
using Ownion;
using Ownion.Node;
using Prisaro.Model;

namespace QuestTool.Scenario {
    public class ExtractPositionScenarioNode : ScenarioNode {
        public ExtractPositionScenarioNode()
            : base() {
            _key = null;
            _agentId = -1;
            _scenarioType = ScenarioType.EXTRACT_POSITION;
        }

        public static Nodable Create() {
            ExtractPositionScenarioNode ssn = new ExtractPositionScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.EXTRACT_POSITION;
            return nodable;
        }


        public bool applyTerrainHeight { get; set; }


        private string _key;
        private int _agentId = -1;
        /// <summary>
        /// Both setters ignore the entry id, so the last value of each kind wins.
        /// </summary>
        public override void SetInt(int entryId, int value) {
            _agentId = value;
        }

        public override void SetString(int entryId, string value) {
            _key = value;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            Vector3 value = Vector3.zero;
            if (_key != null) {
                value = service.keyToActor[_key].gameObject.transform.position;
            }
            else if (_agentId != -1) {
                PlayerModel playerModel = service.GetModel<PlayerModel>();
                Agent a = playerModel.environment.GetAgentById((uint)_agentId);
                value = a.actor.gameObject.transform.position;
            }

            // Only the height changes: x and z are kept, and y is replaced by the height of the
            // current map's terrain at that point.
            if (applyTerrainHeight) {
                float height = Avocadow.Type.TerrainUtils.GetHeight(service.GetModel<MapModel>().terrain, value.x, value.z, true);
                value = new UnityEngine.Vector3(value.x, height, value.z);
            }

            assignVector3Value.Execute(new Tuple<int,int,Vector3>(0,nodeId, value));
        }
    }
}
