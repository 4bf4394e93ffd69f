/*
 * Looks up a waypoint path by name and emits its number of nodes as an integer on output 0. The
 * name arrives through SetString and is cleared by Clean, so it must be supplied again for each
 * run.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Mock;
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

namespace Assets.Source.Type.Scenario {
    public class LengthScenarioNode : ScenarioNode {
        public LengthScenarioNode() : base() {
            _pathName = null;
            _scenarioType = ScenarioType.LENGTH;
        }

        public static Nodable Create() {
            LengthScenarioNode ssn = new LengthScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.LENGTH;
            return nodable;
        }

        private string _pathName;
        /// <summary>
        /// The entry id is ignored, so any string entry replaces the path name.
        /// </summary>
        public override void SetString(int entryId, string value) {
            _pathName = value;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            PlayerModel pm = service.GetModel<PlayerModel>();
            int value = 0;
            // With no name set, 0 is emitted in place of a path length, so downstream nodes still
            // receive a value.
            if (_pathName != null) {
                value = pm.environment.pathManager.GetWaypointsGraph(_pathName).Nodes.Count;
            }
            assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, value));
        }

        public override void Clean(AbstractQuest quest) {
            _pathName = null;
        }

    }
}
