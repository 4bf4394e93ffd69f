/*
 * Compares a configured or incoming value against a reference value from entry 0 and sends control
 * to exit 0 on a match, exit 1 otherwise. dataType decides whether the integer or the float pair
 * is compared. comparaisonType is read as flags, each tested by bitwise AND against EQUAL, GREATER
 * and LESS. Nothing is reset between runs, so values given through the setters persist until
 * overwritten.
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

namespace Assets.Source.Type.Scenario.ControlScenario {
    public class ValueComparaisonScenarioNode : ScenarioNode {
        public ComparaisonTypeEnum comparaisonType { get; set; }
        public DataTypeEnum dataType { get; set; }
        public float floatValue { get;set;}
        public int intValue { get;set;}

        public ValueComparaisonScenarioNode() : base() {
            floatValue = 0;
            intValue = 0;
            dataType = DataTypeEnum.INT;
            comparaisonType = ComparaisonTypeEnum.EQUAL;
            _scenarioType = ScenarioType.VALUE_COMPARAISON;
        }

        public static Nodable Create() {
            ValueComparaisonScenarioNode ssn = new ValueComparaisonScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.VALUE_COMPARAISON;
            return nodable;
        }

        private float _valueFloat1;
        /// <summary>
        /// Reference filled from entry 0; the tests read intValue against this, so GREATER succeeds
        /// when the configured or entry-1 value exceeds it.
        /// </summary>
        private int _valueInt1;

        public override void SetFloat(int entryId, float value) {
            if (entryId == 0) {
                _valueFloat1 = value;
            }
            else {
                floatValue = value;
            }
        }

        /// <summary>
        /// Entry 0 sets the reference, and any other entry overwrites the intValue property itself,
        /// replacing the configured constant.
        /// </summary>
        public override void SetInt(int entryId, int value) {
            if (entryId == 0) {
                _valueInt1 = value;
            }
            else {
                intValue = value;
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            // If the flags hold both EQUAL and GREATER bits, the test acts as greater-or-equal: 5
            // against 5 passes the first branch, 6 against 5 the second.
            int compareType = (int)comparaisonType;
            if (dataType == DataTypeEnum.INT) {
                // Branches are tried in order, and the first passing test fires exit 0.
                if ((compareType & (int)ComparaisonTypeEnum.EQUAL) != 0 && intValue == _valueInt1) {
                    actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                }
                else if ((compareType & (int)ComparaisonTypeEnum.GREATER) != 0 && intValue > _valueInt1) {
                    actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                }
                else if ((compareType & (int)ComparaisonTypeEnum.LESS) != 0 && intValue < _valueInt1) {
                    actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                }
                else {
                    // This branch is reached when no flagged relation holds, including when
                    // comparaisonType has none of the three bits.
                    actionTerminate.Execute(new Tuple<int, int>(1, nodeId));
                }
                
            }
            else {
                // Floats are compared exactly, so EQUAL matches only identical values, not near
                // ones.
                if ((compareType & (int)ComparaisonTypeEnum.EQUAL) != 0 && floatValue == _valueFloat1 ) {
                    actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                }
                else if ((compareType & (int)ComparaisonTypeEnum.GREATER) != 0 && floatValue > _valueFloat1) {
                    actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                }
                else if ((compareType & (int)ComparaisonTypeEnum.LESS) != 0 && floatValue < _valueFloat1) {
                    actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                }
                else {
                    actionTerminate.Execute(new Tuple<int, int>(1, nodeId));
                }
            }
        }

    }
}
