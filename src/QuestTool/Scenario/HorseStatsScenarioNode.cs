/*
 * Reads the current horse's statistics and emits them as three integers: jump on output 0, stamina
 * on output 1 and speed on output 2.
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
using OwnionNode = Ownion.Node;
using Prisaro.Model;

namespace QuestTool.Scenario {
    public class HorseStatsScenarioNode : ScenarioNode {
        public HorseStatsScenarioNode() : base() {
            _scenarioType = ScenarioType.HORSE_STAT;
        }

        public static Nodable Create() {
            HorseStatsScenarioNode ssn = new HorseStatsScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.HORSE_STAT;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			HorsesModel hModel = service.GetModel<HorsesModel> ();

			// GetCurrentHorse is called once per output rather than stored, so all three values
			// rely on it returning the same horse throughout this call.
			assignIntValue.Execute (new Tuple<int, int, int> (0,nodeId, hModel.GetCurrentHorse().jump));
			assignIntValue.Execute (new Tuple<int, int, int> (1,nodeId, hModel.GetCurrentHorse().stamina));
			assignIntValue.Execute (new Tuple<int, int, int> (2,nodeId, hModel.GetCurrentHorse().speed));
		}
    }
}
