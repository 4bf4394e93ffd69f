/*
 * Emits one constant value of a configured type on output 0. nativeType chooses which of the
 * stored int, float, string, color or vector values is sent, and through which typed assign
 * output. The other stored values are ignored.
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

namespace Assets.Source.Type.Scenario.DataScenario {
    public class NativeTypeScenarioNode : ScenarioNode {
        public NativeTypeScenarioNode() : base() {
            intValue = 0;
            floatValue = 0;
            strValue = string.Empty;
            // new Color() is the all-zero struct, so the default color also has zero alpha.
            colorValue = new Color();
            nativeType = NativeTypeEnum.INT;
            _scenarioType = ScenarioType.NATIVE_VALUE;
        }

        public int intValue { get;set;}
        public float floatValue { get;set;}
        public string strValue { get; set; }
        public Color colorValue { get; set; }
        public NativeTypeEnum nativeType { get; set; }
        /// <summary>
        /// Not set in the constructor, so it starts as the zero vector.
        /// </summary>
        public Vector3 vectorValue { get; set; }

        public static Nodable Create() {
            NativeTypeScenarioNode ssn = new NativeTypeScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.NATIVE_VALUE;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            if (nativeType == NativeTypeEnum.INT) {
                assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, intValue));
            }else if(nativeType == NativeTypeEnum.FLOAT) {
                assignFloatValue.Execute(new Tuple<int, int, float>(0, nodeId, floatValue));
            }else if(nativeType == NativeTypeEnum.STRING) {
                assignStringValue.Execute(new Tuple<int, int, string>(0, nodeId, strValue));
            }else if(nativeType == NativeTypeEnum.COLOR) {
                assignColorValue.Execute(new Tuple<int, int, Color>(0, nodeId, colorValue));
            }else {
                assignVector3Value.Execute(new Tuple<int, int, Vector3>(0, nodeId, vectorValue));
            }
        }
    }
}
