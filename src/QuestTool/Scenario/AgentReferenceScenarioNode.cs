/*
 * Resolves a string key to an agent and emits that agent's id as an integer on output 0. The
 * service's key-to-agent map is tried first, and the environment's tag lookup is used only when
 * that map yields null.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Ownion;
using Ownion.Node;
using Assets.Source.Service;
using QuestTool.Type;
using Avocadow.Helper;
using Prisaro.Model;

namespace QuestTool.Scenario {
    public class AgentReferenceScenarioNode : ScenarioNode {
        public string key
        {
            get;
            set;
        }

        public AgentReferenceScenarioNode() : base() {
            _scenarioType = ScenarioType.AGENT_REFERENCE;
        }

        public static Nodable Create() {
            AgentReferenceScenarioNode ssn = new AgentReferenceScenarioNode();
            Nodable nodable = new Nodable();
            nodable.decorated = ssn;
            ssn.type = (int)NodableType.AGENT_REFERENCE;
            return nodable;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false) {
            PlayerModel model = service.GetModel<PlayerModel>();

            // The configured key serves both as the map key and as the tag for the fallback
            // lookup.
            Agent a = service.keyToAgent[key];
            if (a == null) {
                a = model.environment.GetAgentByTag(key);
            }

            // The unsigned agent id is cast to int for the integer output.
            assignIntValue.Execute(new Tuple<int, int, int>(0, nodeId, (int)a.id));
        }
    }
}
