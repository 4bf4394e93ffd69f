/*
 * Base class for every scenario graph node. Each instance owns its own signals: actionTerminate
 * carries a pair whose first item is an index (0 or 1 in the shown nodes) and whose second is the
 * node id, while each assign signal adds a typed value. Subclasses set _scenarioType in their
 * constructors, and their static Create methods set type. They override Execute to do their work
 * and emit on these signals, Set methods to receive inputs, and Clean to undo what Execute
 * created.
 */
using Avocadow.Collections;
using Avocadow.Measure;
using Avocadow.Type;
using Avocadow.AI.Core.Msa;
using Avocadow.NodalEditor;
using UnityEngine;

using Assets.Source.AI.Core;
using Assets.Source.Service;

using Ownion.Behaviourcore.base_graph.element;

using QuestTool.Type;

using Signal;

namespace QuestTool.Scenario
{
    public class ScenarioNode : INodableTarget
    {
        protected int _numPreviousNode = 0;
        private int _type;
        /// <summary>
        /// Read only through scenarioType. Subclass constructors replace NONE.
        /// </summary>
        protected ScenarioType _scenarioType = ScenarioType.NONE;


        /// <summary>
        /// The signals are created once per node and the properties always return the same
        /// instance, so a listener bound once stays bound for the node's lifetime.
        /// </summary>
        private Signal<Tuple<int, int>> _actionTerminate = new Signal<Tuple<int, int>>();

        private Signal<Tuple<int, int, int>> _assignIntValue = new Signal<Tuple<int, int, int>>();
        private Signal<Tuple<int, int, float>> _assignFloatValue = new Signal<Tuple<int, int, float>>();
        private Signal<Tuple<int, int, Vector3>> _assignVector3Value = new Signal<Tuple<int, int, Vector3>>();
        private Signal<Tuple<int, int, string>> _assignStringValue = new Signal<Tuple<int, int, string>>();
        private Signal<Tuple<int, int, Color>> _assignColorValue = new Signal<Tuple<int, int, Color>>();

        public ScenarioNode()
        {

        }

        public int numPreviousNode
        {
            get
            {
                return _numPreviousNode;
            }
            set
            {
                _numPreviousNode = value;
            }
        }

        /// <summary>
        /// Holds the editor enum value that each subclass's Create assigns. It is separate from
        /// scenarioType.
        /// </summary>
        public int type
        {
            get { return _type; }
            set
            {
                _type = value;
            }
        }

        public ScenarioType scenarioType
        {
            get { return _scenarioType; }
        }

        public Signal<Tuple<int, int>> actionTerminate
        {
            get { return _actionTerminate; }
        }

        public Signal<Tuple<int, int, int>> assignIntValue
        {
            get { return _assignIntValue; }
        }

        public Signal<Tuple<int, int, float>> assignFloatValue
        {
            get { return _assignFloatValue; }
        }

        public Signal<Tuple<int, int, Vector3>> assignVector3Value
        {
            get { return _assignVector3Value; }
        }

        public Signal<Tuple<int, int, string>> assignStringValue
        {
            get { return _assignStringValue; }
        }

        public Signal<Tuple<int, int, Color>> assignColorValue
        {
            get { return _assignColorValue; }
        }

        public virtual void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            // The default behaviour finishes at once on output 0, so a subclass that does not
            // override Execute acts as a pass-through.
            _actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }
        public virtual void Clean(AbstractQuest quest)
        {

        }

        /// <summary>
        /// The Set methods do nothing here. Subclasses override only the types they accept and
        /// check entryId themselves.
        /// </summary>
        public virtual void SetInt(int entryId, int value)
        {

        }

        public virtual void SetFloat(int entryId, float value)
        {

        }

        public virtual void SetVector3(int entryId, Vector3 value)
        {

        }

        public virtual void SetString(int entryId, string value)
        {

        }

        public virtual void SetColor(int entryId, Color value)
        {

        }
    }
}
