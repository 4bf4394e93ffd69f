/*
 * Defines a node with no behaviour of its own: it overrides neither Execute nor any setter, so
 * whatever it does comes from ScenarioNode. Create only wraps it in a Nodable tagged EMPTY.
 */
using Avocadow;
using Avocadow.NodalEditor;
using Ownion;
using Ownion.Node;
using Assets.Source.Service;
using QuestTool.Type;
using Avocadow.Helper;
using QuestTool.QuestView;

namespace QuestTool.Scenario {
    public class EmptyScenarioNode : ScenarioNode {
        public EmptyScenarioNode() : base() {
            _scenarioType = ScenarioType.EMPTY;
        }

        public static Nodable Create() {
            EmptyScenarioNode ssn = new EmptyScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.EMPTY;
            return nodable;
        }
    }
}
