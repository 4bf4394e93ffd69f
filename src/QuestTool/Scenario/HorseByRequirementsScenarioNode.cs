/*
 * Searches all horses for ones whose jump, speed and stamina each strictly exceed configured
 * thresholds, and emits each match's key on output 0. With triggerOnce set, only the first match
 * in iteration order is emitted. If no horse qualifies, control leaves through exit 1 instead.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Mock;
using Avocadow.AI.Core.Msa.Module;
using QuestTool.Scenario;
using QuestTool.Type;
using System;
using Assets.Source.Service;
using Assets.Source.View.QuestView;
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using UnityEngine;
using Ownion;
using Ownion.Node;
using Prisaro.Model;

namespace QuestTool.Scenario {
    public class HorseByRequirementScenarioNode : ScenarioNode {
		public int jump;
		public int speed;
		public int stamina;

		public bool triggerOnce;

        public HorseByRequirementScenarioNode () : base() {
            _scenarioType = ScenarioType.HORSE_BY_REQUIREMENT;
        }

        public static Nodable Create() {
            HorseByRequirementScenarioNode ssn = new HorseByRequirementScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.HORSE_BY_REQUIRMENT;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			HorsesModel hModel = service.GetModel<HorsesModel> ();

			bool found = false;
			foreach (var kvp in hModel.horses) {
				var horse = kvp.Value;
				// The comparisons are strict: a threshold of 5 rejects a horse with exactly 5, and
				// the default 0 accepts any horse whose three stats are all positive.
				if (horse.jump > jump &&
					horse.speed > speed && 
					horse.stamina > stamina)
				{
					if ( (!found || !triggerOnce)) {
						found = true;
						assignIntValue.Execute (new Tuple<int, int, int> (0, nodeId, (int)kvp.Key));
					}
				}
			}

			if (!found) {
				actionTerminate.Execute (new Tuple<int, int> (1, nodeId));
			}
		}
    }
}
