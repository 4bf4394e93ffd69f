/*
 * Sums every integer pushed into the node and emits the running total on output 0 when executed.
 * SetInt adds to the total whichever entry the value came on, and Execute reports the total
 * without changing it. Clean can copy the total into the quest's last score before zeroing it.
 */
using QuestTool.Scenario;
using QuestTool.Type;
using System;
using Assets.Source.Service;
using Assets.Source.View.QuestView;
using Avocadow;
using Avocadow.Helper;
using Avocadow.HFSM;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Ownion;
using Ownion.Node;

namespace Assets.Source.Type.Scenario {
    public class AccumulatorScenarioNode : ScenarioNode {
        public bool isScore { get;set;}

        public AccumulatorScenarioNode() : base() {
            isScore = false;
            _intValue = 0;
            _scenarioType = ScenarioType.COUNTER;
        }

        public static Nodable Create() {
            AccumulatorScenarioNode ssn = new AccumulatorScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.ACCUMULATOR;
            return nodable;
        }

        private int _intValue;

        public override void SetInt(int entryId, int value) {
            // The entry id is ignored, so values 3 and then 5 on any entries give a total of 8.
            _intValue += value;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, _intValue));
        }

        public override void Clean(AbstractQuest quest) {
            if (isScore == true) {
                quest.lastScore = _intValue;
            }
            // Clean clears both the total and isScore, so isScore must be set again before the
            // next run for that run's total to become a score.
            _intValue = 0;
            isScore = false;
        }
    }
}
