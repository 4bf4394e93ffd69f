/*
 * Declares the scenario's numeric parameters. paramsType and paramsKey are parallel lists read at
 * the same index. Execute registers each INT or FLOAT key with value 0 in the matching Provider
 * singleton and fires output 0. Clean removes the same keys again.
 */
using Avocadow.NodalEditor;
using System.Collections.Generic;
using Avocadow.Type;
using QuestTool.Type;
using Avocadow.Collections;
using Assets.Source.Service;
using Assets.Source.Type.Scenario;
using DataScenario = Assets.Source.Type.Scenario.DataScenario;

namespace QuestTool.Scenario
{
    public class StartScenarioNode : ScenarioNode
    {
        /// <summary>
        /// Element i gives the type of the parameter whose key is paramsKey[i]; both lists must
        /// have at least as many entries as paramsType.
        /// </summary>
        public List<DataScenario.NativeTypeEnum> paramsType = new List<DataScenario.NativeTypeEnum>();
        public List<string> paramsKey = new List<string>();

        public StartScenarioNode()
		{
			paramsKey = new List<string>();
			paramsType = new List<DataScenario.NativeTypeEnum>();
            _scenarioType = ScenarioType.START;
		}

		public static Nodable Create()
		{
			var node = new StartScenarioNode();
			var wrapper = new Nodable();
			wrapper.decorated = (INodableTarget)node;
			node.type = (int)ScenarioType.START;

			return wrapper;
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			// Example: types INT, FLOAT with keys a, b register a = 0 in Provider<int> and b = 0
			// in Provider<float>. Other types are skipped.
			for (int i = 0; i < paramsType.Count; ++i)
			{
				if (paramsType[i] == DataScenario.NativeTypeEnum.INT)
				{
					Provider<int>.instance.Register(paramsKey[i], 0);
				}
				else if (paramsType[i] == DataScenario.NativeTypeEnum.FLOAT)
				{
					Provider<float>.instance.Register(paramsKey[i], 0);
				}
			}
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}

		public override void Clean(AbstractQuest quest)
		{
			// Mirrors Execute so that exactly the keys registered there are removed.
			for (int i = 0; i < paramsType.Count; ++i)
			{
				if (paramsType[i] == DataScenario.NativeTypeEnum.INT)
				{
					Provider<int>.instance.Remove(paramsKey[i]);
				}
				else if (paramsType[i] == DataScenario.NativeTypeEnum.FLOAT)
				{
					Provider<float>.instance.Remove(paramsKey[i]);
				}
			}
		}
	}
}
