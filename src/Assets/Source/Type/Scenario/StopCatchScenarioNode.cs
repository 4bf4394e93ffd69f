/*
 * Removes the CatchAgentReactiveBehaviour from the runner agent set through entry 0 and hides
 * unique images 0 and 1 when it succeeds. A missing runner, module or behaviour is skipped
 * silently. It always continues with output 0 and holds nothing to clean.
 */
using Avocadow.NodalEditor;
using QuestTool.Scenario;
using Avocadow.Type;
using QuestTool.Type;
using Msa = Avocadow.AI.Core.Msa;
using Prisaro.Model;
using Prisaro.AiScript;
using UIManager;
using Assets.Source.Service;

namespace Assets.Source.Type.Scenario
{
    public class StopCatchScenarioNode : ScenarioNode
    {
        int _runnerId = -1;
     
        public StopCatchScenarioNode()
        {
            _scenarioType = ScenarioType.STOP_CATCH;
        }

        public static Nodable Create()
        {
            var node = new StopCatchScenarioNode();
            var wrapper = new Nodable();
            wrapper.decorated = (INodableTarget)node;
            node.type = (int)ScenarioType.STOP_CATCH;

            return wrapper;
        }

        /// <summary>
        /// Only entry 0 is read; it stays -1 if never set, and Execute then skips the lookup.
        /// </summary>
        public override void SetInt(int entryId, int value)
        {
            if (entryId == 0)
                _runnerId = value;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            var playerModel = service.GetModel<PlayerModel>();

            if (_runnerId != -1)
            {
                Msa.Agent runner = playerModel.environment.GetAgentById((uint)_runnerId);
                if (runner != null)
                {
                    Msa.Module.ReactiveModule reactiveModule = runner.GetModule<Msa.Module.ReactiveModule>();
                    if (reactiveModule != null)
                    {
                        // The images are hidden only when a catch behaviour was actually found and
                        // removed.
                        Msa.Module.Reactive.AbstractReactiveBehaviour behaviour = reactiveModule.GetBehaviour<CatchAgentReactiveBehaviour>();
                        if (behaviour != null)
                        {
                            reactiveModule.RemoveBehaviour(behaviour);
                            UniqueImageManager.instance.HideUniqueImage(0);
                            UniqueImageManager.instance.HideUniqueImage(1);
                        }
                    }
                }
            }
            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }

        public override void Clean(AbstractQuest quest)
        {

        }
    }
}
