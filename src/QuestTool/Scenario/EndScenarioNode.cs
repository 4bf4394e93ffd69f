/*
 * Final node of a scenario: it can tear down every actor the scenario service spawned and stop
 * every playing dialog, then fires output 0.
 */
using Assets.Source.Service;
using Avocadow.AI.Core.Msa;
using Avocadow.NodalEditor;
using Avocadow.Type;
using DialogTool.Type;
using Prisaro.Model;
using Ownion;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace QuestTool.Scenario
{
  public class EndScenarioNode : ScenarioNode
  {
    public EndScenarioNode()
    {
      this.cleanActors = false;
      this._scenarioType = ScenarioType.END;
    }

    public bool cleanActors { get; set; }

    public bool cleanDialogs { get; set; }

    public static Nodable Create()
    {
      EndScenarioNode scenarioNode = new EndScenarioNode();
      Nodable nodable = new Nodable();
      nodable.decorated = (INodableTarget) scenarioNode;
      scenarioNode.type = 1;
      return nodable;
    }

    public override void Execute(
      Assets.Source.Service.ScenarioService service,
      int nodeId,
      AbstractQuest quest,
      bool fromTerminate = false)
    {
      AssetPoolService service1 = service.GetService<AssetPoolService>();
      if (this.cleanActors)
      {
        // For each spawned actor key, the agent is removed from its environment, and the object
        // goes back to the asset pool when its prefab name is known or is destroyed directly
        // otherwise.
        foreach (string index in service.keyToActor.Keys)
        {
          if (service.keyToAgent.ContainsKey(index))
            service.keyToAgent[index].environment.RemoveAgent(service.keyToAgent[index]);
          if (service.keyToPrefabName.ContainsKey(index))
            service1.DestroyAsset(service.keyToPrefabName[index], service.keyToActor[index], false);
          else
            Object.Destroy((Object) service.keyToActor[index]);
        }
        // Both maps are emptied after the loop, because changing a dictionary while enumerating
        // its Keys throws.
        service.keyToActor.Clear();
        service.keyToAgent.Clear();
      }
      if (this.cleanDialogs)
      {
        DialogModel model = service.GetModel<DialogModel>();
        // The loop ends only when StopDialog leaves playingDialogTuple null.
        while (model.playingDialogTuple != null)
          model.StopDialog(model.playingDialogTuple.v0.uid, false);
      }
      this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
    }
  }
}
