/*
 * Publishes its own list of floats through Provider and emits the id it is registered under on
 * output 0, so that other nodes can fetch the list by that id.
 */
using QuestTool.Scenario;
using QuestTool.Type;
using System;
using System.Collections.Generic;
using Assets.Source.Service;
using Assets.Source.View.QuestView;
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using UnityEngine;
using Ownion;
using Ownion.Node;
using Avocadow.Collections;

namespace Assets.Source.Type.Scenario.DataScenario {
    public class FloatListScenarioNode : ScenarioNode {
        /// <summary>
        /// Shared by all instances: each new instance takes the current value and advances it, so
        /// the first instance gets 0 and the next gets 1.
        /// </summary>
        private static int _ids = 0 ;
        public List<float> list {get;set;}

        public FloatListScenarioNode() : base() {
            list = new List<float>() ;
            _scenarioType = ScenarioType.FLOAT_LIST;
        }

        public static Nodable Create() {
            FloatListScenarioNode ssn = new FloatListScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.FLOAT_LIST;
            return nodable;
        }

        private int _id = _ids++;

        private int _nodeId;
        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            _nodeId = nodeId;
            // The list is registered again on every execution, under the same id.
            Provider<List<float>>.instance.Register(_id, list);
            assignIntValue.Execute(new Tuple<int, int, int>(0, _nodeId, _id));
        }
    }
}
