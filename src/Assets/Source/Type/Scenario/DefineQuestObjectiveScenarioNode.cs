/*
 * Marks the target area of a quest objective, waits for that objective to complete, then fires
 * output 1. If the objective's bit is already set in objectivesCompleted, both outputs fire at
 * once. Otherwise, on the target map it places a sized marker at the position, optionally adds a
 * caps zone and redirects the objective. On another map it finds the next hop by A* over the map
 * graph and does the same at that exit access. It then listens to quest.changed;
 * ObjectiveChangedHandler reacts to completion once and calls Clean, which removes the listener,
 * marker and caps.
 */
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using Assets.Source.View.Map;
using Avocadow.AI.Pathfinding;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Collection.Graph;
using Prisaro.Event;
using Prisaro.Model;
using Ownion;
using Ownion.Event;
using QuestTool.Map;
using QuestTool.Scenario;
using QuestTool.Type;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
  public class DefineQuestObjectiveScenarioNode : ScenarioNode
  {
    private GameObject _markerInstance;
    private AbstractQuest _quest;
    private ScenarioService _service;
    private string _markerName;
    /// <summary>
    /// Ensures output 1 fires at most once per instance.
    /// </summary>
    private bool _objectiveValidate;
    private Vector3 _position = Vector3.zero;
    private AssetPoolService _assetPoolService;
    /// <summary>
    /// -1 means no caps were added; Clean removes caps only when this holds an id.
    /// </summary>
    private int _capId = -1;
    private int _markerId = -1;
    private int _nodeId = -1;

    public DefineQuestObjectiveScenarioNode()
    {
      this.mapId = 0;
      this.objectiveId = 0;
      this.inMapMarker = string.Empty;
      this.outMapMarker = string.Empty;
      // Default side length of the marker; it also shrinks the caps radius.
      this.zoneSize = 10f;
      this._scenarioType = ScenarioType.DEFINE_OBJECTIVE;
    }

    public int mapId { get; set; }

    public int objectiveId { get; set; }

    public string inMapMarker { get; set; }

    public string outMapMarker { get; set; }

    public float zoneSize { get; set; }

    public bool driveQuest { get; set; }

    public Vector3 position
    {
      get
      {
        return this._position;
      }
      set
      {
        this._position = value;
      }
    }

    public static Nodable Create()
    {
      DefineQuestObjectiveScenarioNode scenarioNode = new DefineQuestObjectiveScenarioNode();
      Nodable nodable = new Nodable();
      nodable.decorated = (INodableTarget) scenarioNode;
      scenarioNode.type = 79;
      return nodable;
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
      MapModel model = service.GetModel<MapModel>();
      this._assetPoolService = service.GetService<AssetPoolService>();
      this._quest = quest;
      this._service = service;
      this._nodeId = nodeId;
      // Objective ids are bit indices: objectiveId 3 tests the value 8 in objectivesCompleted.
      if ((quest.objectivesCompleted & 1 << this.objectiveId) != 0)
      {
        this._objectiveValidate = true;
        this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
        this.actionTerminate.Execute(new Tuple<int, int>(1, nodeId));
      }
      else
      {
        // A fresh marker id for each run; Clean uses it to remove the marker.
        this._markerId = Prisaro.Event.MarkerIdProvider.GetNextMarkerId();
        if (this.mapId == model.sceneId)
        {
          if (this.inMapMarker != null && this.inMapMarker != string.Empty)
          {
            this._markerInstance = this._assetPoolService.LoadGameObject(this.inMapMarker);
            this._markerName = this.inMapMarker;
            // zoneSize sets the marker's RectTransform width and height, so 10 gives a 10 by 10
            // marker.
            this._markerInstance.GetComponent<RectTransform>().sizeDelta = new Vector2(this.zoneSize, this.zoneSize);
            service.Dispatcher.Dispatch((IEvent) new MapEvent(MapEvent.CREATE_MARKER, this._markerId, IconViewEnum.QUEST_ASSISTANCE, this._markerInstance, this._position));
          }
          // Caps are added only when mask bit 16 is set; the radius is 150 minus half the zone, so
          // zoneSize 10 gives 145.
          if ((quest.objective.mask & 16) != 0)
            this._capId = quest.objective.AddCaps(this._position, 150f - this.zoneSize / 2f);
          if (this.driveQuest)
            quest.objective.ChangeDestination((MapEnum) model.sceneId, this._position);
        }
        else
        {
          if (this.outMapMarker != null && this.outMapMarker != string.Empty)
          {
            this._markerName = this.outMapMarker;
            this._markerInstance = this._assetPoolService.LoadGameObject(this.outMapMarker);
          }
          // Off-map target: the marker is loaded now but dispatched only if a path exists.
          GraphNode<WorldMap> node = model.mapGraph.SearchNode(n => n.Content.id == this.mapId);
          Stack<GraphNode<WorldMap>> path = AStar<WorldMap>.GetPath(model.CurrentMapGraphNode(), node);
          if (path != null && path.Count != 0)
          {
            // The top of the path is the next map toward the target; the edge to it gives the exit
            // access on the current map, which becomes the destination here.
            GraphEdge<WorldMap> edgeTo = model.CurrentMapGraphNode().GetEdgeTo(path.Peek());
            MapEdgeConnection connection = edgeTo.content as MapEdgeConnection;
            Access exitAccess = connection.exitAccess;
            if ((quest.objective.mask & 16) != 0)
              this._capId = quest.objective.AddCaps(exitAccess.position, 150f - this.zoneSize / 2f);
            if (this.driveQuest)
              quest.objective.ChangeDestination((MapEnum) model.sceneId, exitAccess.position);
            if (this.outMapMarker != null && this.outMapMarker != string.Empty)
              service.Dispatcher.Dispatch((IEvent) new MapEvent(MapEvent.CREATE_MARKER, this._markerId, IconViewEnum.QUEST_ASSISTANCE, this._markerInstance, exitAccess.position));
          }
        }
        // Binding is skipped when already present, so running Execute again on the same quest does
        // not stack handlers.
        if (!quest.changed.HasCallback(new System.Action<int>(this.ObjectiveChangedHandler)))
          quest.changed.Bind(new System.Action<int>(this.ObjectiveChangedHandler));
        // Output 0 fires once setup is done; output 1 waits for completion.
        this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
      }
    }

    private void ObjectiveChangedHandler(int id)
    {
      // Ignores changes until this objective's bit is set, and acts only once.
      if (this._quest == null || (this._quest.objectivesCompleted & 1 << this.objectiveId) == 0 || this._objectiveValidate)
        return;
      this._objectiveValidate = true;
      this.actionTerminate.Execute(new Tuple<int, int>(1, this._nodeId));
      // Cleans itself after firing, so the marker and caps go away when the objective completes.
      this.Clean(this._quest);
    }

    public override void Clean(AbstractQuest quest)
    {
      if (quest.objective != null && quest.changed.HasCallback(new System.Action<int>(this.ObjectiveChangedHandler)))
        quest.changed.Unbind(new System.Action<int>(this.ObjectiveChangedHandler));
      // Removes the map marker and returns the instance to the pool; resetting the id keeps a
      // second Clean from dispatching the removal again.
      if (this._markerId != -1 && (Object) this._markerInstance != (Object) null)
      {
        this._service.Dispatcher.Dispatch((IEvent) new MapEvent(MapEvent.REMOVE_MARKER, this._markerId, true));
        this._assetPoolService.DestroyAsset(this._markerName, this._markerInstance, false);
        this._markerInstance = (GameObject) null;
        this._markerId = -1;
      }
      this._quest = (AbstractQuest) null;
      // Removing caps needs both a recorded id and a live objective.
      if (this._capId == -1 || quest.objective == null)
        return;
      quest.objective.RemoveCaps(this._capId);
    }
  }
}
