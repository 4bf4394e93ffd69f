/*
 * Removes the follow behaviour tree from one agent and completes straight away. The agent id comes
 * from integer entry 0. Execute looks the agent up in the player's environment and, when the agent
 * and its BehaviourModule both exist, removes the tree registered as smartFollowBehaviour.
 */
using Assets.Source.Service;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using Ownion.Context;
using QuestTool.Scenario;
using QuestTool.Type;
using Agent = Avocadow.AI.Core.Msa.Agent;

namespace Assets.Source.Type.Scenario
{
    public class UnfollowAgentScenarioNode : ScenarioNode
    {
        /// <summary>
        /// -1 means no agent is set, and Execute then skips the lookup.
        /// </summary>
        private int _agentId = -1;

        public UnfollowAgentScenarioNode()
        {
            _scenarioType = ScenarioType.UNFOLLOW_AGENT;
        }

        public static Nodable Create()
        {
            var target = new UnfollowAgentScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = target;

            target.type = (int) ScenarioType.UNFOLLOW_AGENT;
            
            return nodable;
        }

        public override void SetInt(int entryId, int value)
        {
            if (entryId == 0)
            {
                _agentId = value;
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            var model = service.GetModel<PlayerModel>();
            var agent = _agentId == -1 ? null : (Agent)model.environment.GetAgentById((uint)_agentId);
            if (agent != null)
            {
                var behaviourModule = agent.GetModule<BehaviourModule>();
                if (behaviourModule != null)
                {
                    behaviourModule.RemoveBehaviourTree(Provider<BehaviourTree>.instance.Get("smartFollowBehaviour"));
                }
            }

            // Completion is reported whether or not an agent or module was found.
            actionTerminate.Execute(new Tuple<int, int>((int)TerminateType.COMPLETE, nodeId));
        }

        /// <summary>
        /// Nothing to undo: the removed tree is not put back.
        /// </summary>
        public override void Clean(AbstractQuest quest)
        {
        }
    }
}
