/*
 * Reads one float out of a list shared through Provider and emits it on output 0. Entry 0 gives
 * the index, and entry 1 gives the id under which the list was registered, such as the id a
 * FloatListScenarioNode emits.
 */
using QuestTool.Scenario;
using QuestTool.Type;
using System;
using System.Collections.Generic;
using Assets.Source.Service;
using Assets.Source.View.QuestView;
using Avocadow;
using Avocadow.NodalEditor;
using Avocadow.Type;
using UnityEngine;
using Avocadow.Collections;
using Ownion;
using Ownion.Node;

namespace Assets.Source.Type.Scenario.DataScenario {
    public class ExtractFloatScenarioNode : ScenarioNode {
        public ExtractFloatScenarioNode() : base() {
            _key = -1;
            _scenarioType = ScenarioType.EXTRACT_FLOAT;
        }

        public static Nodable Create() {
            ExtractFloatScenarioNode ssn = new ExtractFloatScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.EXTRACT_FLOAT;
            return nodable;
        }

        private List<float> _list;
        private int _key;
        public override void SetInt(int entryId, int value) {
            if (entryId == 0) {
                _key = value;
            }
            else if (entryId == 1) {
                // The list is looked up when the id arrives, not at Execute.
                _list = Provider<List<float>>.instance.Get(value);
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            // Nothing is emitted if the index is unset, the list is missing or the index is past
            // its end. Example: for list [1.5, 2], index 1 emits 2 and index 2 emits nothing.
            if (_key != -1 && _list != null && _key < _list.Count) {
                assignFloatValue.Execute(new Tuple<int, int, float>(0, nodeId, _list[_key]));
            }
        }
    }
}
