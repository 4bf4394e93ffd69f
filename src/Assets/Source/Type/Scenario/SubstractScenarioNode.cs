/*
 * Subtracts the second operand from the first and emits the difference on output 0. Entry 0 sets
 * the first operand and any other entry the second. The integer pair is used once any integer has
 * been set, otherwise the float pair.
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
    public class SubstractScenarioNode : ScenarioNode {
        public SubstractScenarioNode() : base() {
            _scenarioType = ScenarioType.SUB;
        }

        public static Nodable Create() {
            SubstractScenarioNode ssn = new SubstractScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.SUBSTRACT;
            return nodable;
        }

        private bool _intOperation = false;
        private int _value0;
        private int _value1;
        private float _valuef0;
        private float _valuef1;

        public override void SetInt(int entryId, int value) {
            // Stays true for the life of the instance, since no Clean resets it.
            _intOperation = true;
            if (entryId == 0) {
                _value0 = value; 
            } else {
                _value1 = value;
            }
        }

        public override void SetFloat(int entryId, float value) {
            if (entryId == 0) {
                _valuef0 = value;
            } else {
                _valuef1 = value;
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            // Order matters: entry 0 value 10 and entry 1 value 4 emit 6, and swapped they emit
            // -6. An unset integer operand counts as 0.
            if (_intOperation) {
                assignIntValue.Execute(new Avocadow.Type.Tuple<int, int, int>(0, nodeId, _value0 -_value1));
            } else {
                assignFloatValue.Execute(new Avocadow.Type.Tuple<int, int, float>(0, nodeId, _valuef0 - _valuef1));
            }
        }

    }
}
