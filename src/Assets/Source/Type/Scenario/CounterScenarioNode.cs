/*
 * Counts how many times it has been executed and emits the new count on output 0 each time. Clean
 * can publish the count as the quest's last score, then restarts counting from zero.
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
    public class CounterScenarioNode : ScenarioNode {
        public bool isScore { get;set;}

        public CounterScenarioNode() : base() {
            isScore = false;
            _currentNumIteration = 0;
            _scenarioType = ScenarioType.COUNTER;
        }

        public static Nodable Create() {
            CounterScenarioNode ssn = new CounterScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.COUNTER;
            return nodable;
        }

        private int _currentNumIteration;
        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            // The counter is incremented before it is emitted, so the first execution emits 1 and
            // the third emits 3.
            _currentNumIteration += 1;
            assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, _currentNumIteration));
        }

        public override void Clean(AbstractQuest quest)
        {
            if (isScore == true)
            {
                quest.lastScore = _currentNumIteration;
            }
            // isScore is left as set, unlike the count, so the node keeps scoring across runs.
            _currentNumIteration = 0;
        }
    }
}
