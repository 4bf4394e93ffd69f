/*
 * Connects a scenario graph to a global value store keyed by key. Writes arrive through SetInt or
 * SetFloat on entry 0, and Execute reads the value back and sends it on output 0. nativeType
 * chooses whether the int or the float store is used for both writing and reading.
 */
using Avocadow.Type;
using Avocadow.NodalEditor;
using Avocadow.Collections;
using UnityEngine;

using Assets.Source.Service;
namespace Assets.Source.Type.Scenario.DataScenario
{
    public class ScenarioParamScenarioNode : QuestTool.Scenario.ScenarioNode
    {
        public ScenarioParamScenarioNode()
        {
            key = string.Empty;
            nativeType = NativeTypeEnum.INT;
            _scenarioType = QuestTool.Scenario.ScenarioType.PARAM;
        }

        public string key { get; set; }

        public NativeTypeEnum nativeType { get; set; }

        public static Nodable Create()
        {
            var data = new ScenarioParamScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)DataScenarioEnum.PARAM;
            return nodable;
        }

        public override void SetInt(int entryId, int value)
        {
            if (entryId == 0)
            {
                if (nativeType == NativeTypeEnum.INT)
                {
                    // Writes on any entry other than 0 are ignored by both setters.
                    Provider<int>.instance.Register(key, value);
                }
                else
                {
                    // For a FLOAT node, the int is widened to float before it is stored.
                    Provider<float>.instance.Register(key, value);
                }
            }
        }

        public override void SetFloat(int entryId, float value)
        {
            if (entryId == 0)
            {
                if (nativeType == NativeTypeEnum.INT)
                {
                    // For an INT node, the float is truncated toward zero: 2.9 is stored as 2 and
                    // -2.9 as -2.
                    Provider<int>.instance.Register(key, (int)value);
                }
                else
                {
                    Provider<float>.instance.Register(key, value);
                }
            }
        }

        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            if (nativeType == NativeTypeEnum.INT)
            {
                // The read uses the same store as the writes, so a value written as int is never
                // read back from the float store.
                assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, Provider<int>.instance.Get(key)));
            }
            else
            {
                assignFloatValue.Execute(new Tuple<int, int, float>(0, nodeId, Provider<float>.instance.Get(key)));
            }
        }
    }
}
