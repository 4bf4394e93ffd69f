/*
 * Fires exit 0 whenever it is executed, passing control straight on. With triggerOnce set it fires
 * only the first time, until Clean clears the triggered flag.
 */
using QuestTool.Scenario;
using QuestTool.Type;
using System;
using Assets.Source.Service;
using Assets.Source.View.QuestView;
using Avocadow;
using Avocadow.HFSM;
using Avocadow.NodalEditor;
using Avocadow.Type;
using UnityEngine;
using Ownion;
using Ownion.Node;

namespace Assets.Source.Type.Scenario {
    public class OrScenarioNode : ScenarioNode {
        public bool triggerOnce { get;set;}

        public OrScenarioNode() : base() {
            triggerOnce = false;
            _scenarioType = ScenarioType.OR;
        }

        public static Nodable Create() {
            OrScenarioNode ssn = new OrScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.OR;
            return nodable;
        }

        private bool _triggered = false;
        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            // The flag is set on every pass but only blocks when triggerOnce is true, and Clean is
            // what lets a once-only node fire again in a later run.
            if (triggerOnce && _triggered == true) { 
                return;
            }
            _triggered = true;
            actionTerminate.Execute(new Tuple<int, int> (0, nodeId));
        }

        public override void Clean(AbstractQuest quest) {
            _triggered = false;
        }

    }
}
