/*
 * Branches on whether the current horse carries any of the stamps selected by a bit mask. Control
 * takes exit 0 when at least one masked bit is set in the horse's stamp mask, exit 1 otherwise.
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
using Prisaro.Model;

namespace Assets.Source.Type.Scenario {
    public class HasStampScenarioNode : ScenarioNode {
        public int mask { get; set; }

        public HasStampScenarioNode() : base() {
            mask = 0;
            _scenarioType = ScenarioType.HAS_STAMP;
        }

        public static Nodable Create() {
            HasStampScenarioNode ssn = new HasStampScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.HAS_STAMP;
            return nodable;
        }


        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            HorsesModel hm = service.GetModel<HorsesModel> ();

            // Example: mask 6 and stampMask 4 share a bit, so exit 0 is taken. With the default
            // mask 0 the test never passes and exit 1 is always taken.
            if ((hm.GetCurrentHorse().stampMask & mask) != 0) {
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
