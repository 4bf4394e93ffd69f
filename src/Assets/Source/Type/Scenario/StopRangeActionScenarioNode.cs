/*
 * Stops a range action on an agent. It looks for the first RangedReactiveBehaviour on the agent's
 * ReactiveModule that ScenarioService also lists in service.behaviours, which is where
 * RangeActionScenarioNode registers its behaviour. The match is removed by index, and the owning
 * node can clean up through its behaviourRemoved binding. Every path, including failures, ends
 * with output 0.
 */
using Avocadow.NodalEditor;
using QuestTool.Scenario;
using Avocadow.Type;
using QuestTool.Type;
using Msa = Avocadow.AI.Core.Msa;
using Prisaro.Model;
using Avocadow.Collections;
using Prisaro.AiScript;
using UIManager;
using UnityEngine;
using Assets.Source.Service;

namespace Assets.Source.Type.Scenario
{
    public class StopRangeActionScenarioNode : ScenarioNode
    {
        int _agentId = -1;
     
        public StopRangeActionScenarioNode()
        {
            _scenarioType = ScenarioType.STOP_RANGE_ACTION;
        }

        public static Nodable Create()
        {
            var node = new StopRangeActionScenarioNode();
            var wrapper = new Nodable();
            wrapper.decorated = (INodableTarget)node;
            node.type = (int)ScenarioType.STOP_RANGE_ACTION;

            return wrapper;
        }

        public override void SetInt(int entryId, int value)
        {
            // Only entry 0 is read; it stays -1 if never set, and Execute then does nothing but
            // fire the output.
            if (entryId == 0)
                _agentId = value;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            var playerModel = service.GetModel<PlayerModel>();

            if (_agentId != -1)
            {
                Msa.Agent agent = playerModel.environment.GetAgentById((uint)_agentId);
                if (agent != null)
                {
                    Msa.Module.ReactiveModule reactiveModule = agent.GetModule<Msa.Module.ReactiveModule>();
                    // An agent without a ReactiveModule is reported as an error, and the scenario
                    // still moves on with output 0.
                    if (reactiveModule == null)
                    {
                        Debug.LogError("This agent does not follow any NPC");
                        actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                        return;
                    }
                    for (var i=0; i < reactiveModule.behaviours.Count; i++)
                    {
                        Msa.Module.Reactive.AbstractReactiveBehaviour behaviour = reactiveModule.behaviours[i];
                        // Both checks are needed: the type check skips other behaviours, and the
                        // service list check skips ranged behaviours that were not registered by
                        // the scenario.
                        if (behaviour is RangedReactiveBehaviour && (service.behaviours.IndexOf(behaviour) != -1))
                        {
                            // Only the first match is removed; the early return avoids indexing a
                            // list that has just shrunk.
                            reactiveModule.RemoveBehaviour(i);
                            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
                            return;
                        }
                    }
                }
            }
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }
    }
}
