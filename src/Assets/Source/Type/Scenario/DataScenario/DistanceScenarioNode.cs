/*
 * Measures the distance between two points and emits it as a float on output 0. For each point,
 * entry 0 or 1 carries either a raw Vector3 or an agent id. At Execute, an agent id other than -1
 * that resolves to an agent replaces the stored position with that agent's current one.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using QuestTool.Scenario;
using QuestTool.Type;
using System;
using Assets.Source.Service;
using Assets.Source.View.QuestView;
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using UnityEngine;
using Ownion;
using Ownion.Node;
using Prisaro.Model;

namespace Assets.Source.Type.Scenario.DataScenario {
    public class DistanceScenarioNode : ScenarioNode {
        public bool sqrDistance {get;set;}

        public DistanceScenarioNode() : base() {
            sqrDistance = false;
            _scenarioType = ScenarioType.DISTANCE;
        }

        public static Nodable Create() {
            DistanceScenarioNode ssn = new DistanceScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.DISTANCE;
            return nodable;
        }

        /// <summary>
        /// -1 means no agent; positions then come only from SetVector3 and default to the origin.
        /// </summary>
        private int _agentId0 = -1;
        private int _agentId1 = -1;
        private Vector3 _position0 = Vector3.zero;
        private Vector3 _position1 = Vector3.zero;

        public override void SetInt(int entryId, int value) {
            if (entryId == 0) {
                _agentId0 = value;
            }
            else if (entryId == 1) {
                _agentId1 = value;
            }
        }

        public override void SetVector3(int entryId, Vector3 value) {
            if (entryId == 0) {
                _position0 = value;
            }
            else if (entryId == 1) {
                _position1 = value;
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            PlayerModel model = service.GetModel<PlayerModel>();
            Agent a0 = null;
            Agent a1 = null;

            if (_agentId0 != -1) {
                a0 = model.environment.GetAgentById((uint)_agentId0);
            }
            if (_agentId1 != -1) {
                a1 = model.environment.GetAgentById((uint)_agentId1);
            }

            if (a0 != null) {
                // An agent with an actor uses the actor's position, otherwise its body module's
                // origin. The result overwrites the stored position and stays there for later
                // runs.
                _position0 = a0.actor != null ?  a0.actor.position : a0.GetModule<BodyModule>().Origin;
            }
            if (a1 != null) {
                _position1 = a1.actor != null ? a1.actor.position : a1.GetModule<BodyModule>().Origin;
            }

            // Example: points (0,0,0) and (3,4,0) give 5, or 25 with sqrDistance, which skips the
            // square root.
            float value = sqrDistance ? Vector3.SqrMagnitude(_position1 - _position0) : Vector3.Distance(_position0, _position1);
            assignFloatValue.Execute(new Tuple<int, int, float>(0, nodeId, value));
        }

    }
}
