/*
 * Routes control on whether any objective selected by a bit mask has been completed on the quest.
 * Exit 0 fires if the quest's completed objectives share a bit with the mask, exit 1 if not.
 */
using System;
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Ownion;
using Ownion.Node;
using Assets.Source.Service;
using QuestTool.Scenario;
using QuestTool.Type;
using Avocadow.Helper;
using QuestTool.QuestView;

namespace Assets.Source.Type.Scenario {
    public class IsObjectiveValidScenarioNode : ScenarioNode {
        /// <summary>
        /// Not set in the constructor, so it starts at 0, which sends every execution to exit 1.
        /// </summary>
        public int mask { get; set; }

        public IsObjectiveValidScenarioNode() : base() {
            _scenarioType = ScenarioType.IS_OBJECTIVE_VALID;
        }

        public static Nodable Create() {
            IsObjectiveValidScenarioNode ssn = new IsObjectiveValidScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.IS_OBJECTIVE_VALID;
            return nodable;
        }


        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            // Example: mask 1 with objectivesCompleted 3 passes.
            if ((quest.objectivesCompleted & mask) != 0) {
                actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
            }
            else {
                actionTerminate.Execute(new Tuple<int, int>(1, nodeId));
            }
        }

        public override void Clean(AbstractQuest quest) {

        }
    }
}
