/*
 * Looks up a translated string: Execute asks the language model to load the file named by file,
 * then reads the text for key from that file and sends it on output 0. Clean is inherited and does
 * nothing.
 */
using Avocadow.Type;
using Avocadow.NodalEditor;
using UnityEngine;

using OwnionLang.Model;

using QuestTool.Type;
using QuestTool.Scenario;

using Assets.Source.Service;

using Ownion.Context;
using Ownion.Service;

namespace Assets.Source.Type.Scenario.DataScenario
{
    public class TranslateStringScenarioNode : ScenarioNode
    {

        public TranslateStringScenarioNode()
        {
            file = string.Empty;
            key = string.Empty;
            _scenarioType = ScenarioType.TRANSLATE_STRING;
        }

        public string file { get; set; }

        public string key { get; set; }

        public static Nodable Create()
        {
            var data = new TranslateStringScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = data;
            data.type = (int)DataScenarioEnum.TRANSLATE_STRING;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            var langModel = service.GetModel<LangModel>();
            // The id returned by the load identifies the file for the GetText call on the next
            // line.
            var fileId = langModel.LoadFileFromName(file);
            assignStringValue.Execute(new Tuple<int, int, string>(0, nodeId, langModel.GetText(fileId, key)));
        }
    }
}
