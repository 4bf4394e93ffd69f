/*
 * Points the quest objective's destination at a fixed position, or at an agent whose movement
 * keeps updating it. Execute first cleans whichever drive node ran last. It then looks up the
 * agent by id, uses the agent's body origin as the destination, and binds to its locomotion
 * changes so that AgentPositionChangedHandler re-targets the objective on each move. Clean removes
 * that binding and drops the agent and quest references.
 */
using Assets.Source.Service;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Model;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Scenario.ActionScenario
{
  public class DriveQuestScenarioNode : ScenarioNode
  {
    /// <summary>
    /// Shared by all instances, so only one drive node follows an agent at a time; Execute cleans
    /// the previous one before taking its place.
    /// </summary>
    private static DriveQuestScenarioNode _lastDriveQuest = (DriveQuestScenarioNode) null;
    private AbstractQuest _quest;
    private Agent _agent;
    /// <summary>
    /// Set by SetInt entry 0; Execute casts it to uint for the environment lookup.
    /// </summary>
    private int _agentId = -1;
    /// <summary>
    /// Destination set by SetVector3 entry 0; it is overwritten with the agent's body origin when
    /// an agent is found.
    /// </summary>
    private Vector3 _position = Vector3.zero;

    public DriveQuestScenarioNode()
    {
      this._scenarioType = ScenarioType.DRIVE_QUEST;
    }

    public static Nodable Create()
    {
      DriveQuestScenarioNode scenarioNode = new DriveQuestScenarioNode();
      Nodable nodable = new Nodable();
      nodable.decorated = (INodableTarget) scenarioNode;
      scenarioNode.type = 102;
      return nodable;
    }

    public override void SetInt(int entryId, int value)
    {
      switch (entryId)
      {
        case 0:
          this._agentId = value;
          break;
      }
    }

    public override void SetVector3(int entryId, Vector3 value)
    {
      switch (entryId)
      {
        case 0:
          this._position = value;
          break;
      }
    }

    public override void Execute(
      ScenarioService service,
      int nodeId,
      AbstractQuest quest,
      bool fromTerminate = false)
    {
      PlayerModel model = service.GetModel<PlayerModel>();
      // The current quest is passed in, but this class's Clean ignores the argument and unbinds
      // its own handler.
      if (DriveQuestScenarioNode._lastDriveQuest != null)
        DriveQuestScenarioNode._lastDriveQuest.Clean(quest);
      this._quest = quest;
      this._agent = model.environment.GetAgentById((uint) this._agentId);
      if (this._agent != null)
      {
        // The agent's current body origin replaces any position given through SetVector3.
        this._position = this._agent.GetModule<BodyModule>().Origin;
        LocomotionModule module = this._agent.GetModule<LocomotionModule>();
        if (module != null)
          module.changed.Bind(new System.Action<Environment>(this.AgentPositionChangedHandler));
      }
      DriveQuestScenarioNode._lastDriveQuest = this;
      this._quest.objective.ChangeDestination(this._quest.objective.targetMap, this._position);
      // Output 0 fires at once; the handler bound above keeps following the agent after control
      // has moved on.
      this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
    }

    private void AgentPositionChangedHandler(Avocadow.AI.Core.Msa.Environment env)
    {
      // Uses the actor's live position rather than the origin captured in Execute, and keeps the
      // objective's current target map.
      this._quest.objective.ChangeDestination(this._quest.objective.targetMap, this._agent.actor.position);
    }

    public override void Clean(AbstractQuest quest)
    {
      if (this._agent != null)
      {
        LocomotionModule module = this._agent.GetModule<LocomotionModule>();
        // A new delegate is built for the check and the unbind; .NET delegate equality compares
        // target and method, so it matches the one bound in Execute.
        if (module != null && module.changed.HasCallback(new System.Action<Environment>(this.AgentPositionChangedHandler)))
          module.changed.Unbind(new System.Action<Environment>(this.AgentPositionChangedHandler));
      }
      this._agent = (Agent) null;
      this._quest = (AbstractQuest) null;
    }
  }
}
