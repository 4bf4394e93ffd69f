/*
 * Removes actors that the scenario spawned, either the one under key or every one when all is set.
 * Each key spans three ScenarioService dictionaries: keyToActor, keyToAgent and keyToPrefabName.
 * An agent under the key is removed from the player environment, and the actor's asset goes back
 * through AssetPoolService, with destroy passed along as its last argument. It then always fires
 * output 0.
 */
using Avocadow.NodalEditor;
using QuestTool.Scenario;
using Avocadow.Type;
using QuestTool.Type;
using Msa = Avocadow.AI.Core.Msa;
using Assets.Source.Service;
using Prisaro.Model;

namespace Assets.Source.Type.Scenario
{
    public class RemoveActorScenarioNode : ScenarioNode
    {
        #region property
        public bool all { get; set; }
        public string key { get; set; }
        public bool destroy { get; set; }
        #endregion property

        public RemoveActorScenarioNode()
        {
            key = string.Empty;
            all = false;
            destroy = false;
            _scenarioType = ScenarioType.REMOVE_ACTOR;
        }

        public static Nodable Create()
        {
            var node = new RemoveActorScenarioNode();
            var wrapper = new Nodable();
            wrapper.decorated = (INodableTarget)node;
            node.type = (int)ScenarioType.REMOVE_ACTOR;

            return wrapper;
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            var playerModel = service.GetModel<PlayerModel>();
            var assetPoolService = service.GetService<AssetPoolService>();
            if (all)
            {
                // keyToActor drives the loop; an actor without an agent only has its asset
                // released, and every actor key is expected to have a prefab name.
                foreach (string file in service.keyToActor.Keys)
                {
                    if (service.keyToAgent.ContainsKey(file))
                        playerModel.environment.RemoveAgent(service.keyToAgent[file]);

                    assetPoolService.DestroyAsset(service.keyToPrefabName[file], service.keyToActor[file], destroy);
                }

                // The dictionaries are cleared after the loop, because changing them while they
                // are being enumerated would throw.
                service.keyToActor.Clear();
                service.keyToAgent.Clear();
                service.keyToPrefabName.Clear();
            }
            else
            {
                if (service.keyToActor.ContainsKey(key))
                {
                    if (service.keyToAgent.ContainsKey(key))
                        playerModel.environment.RemoveAgent(service.keyToAgent[key]);

                    assetPoolService.DestroyAsset(service.keyToPrefabName[key], service.keyToActor[key],destroy);
                }

                // Dictionary.Remove on a missing key returns false, so an unknown key just falls
                // through to the output.
                service.keyToActor.Remove(key);
                service.keyToAgent.Remove(key);
                service.keyToPrefabName.Remove(key);
            }

            actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        }
    }
}
