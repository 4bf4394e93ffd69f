/*
 * Plays a cutscene when the scenario reaches this node. The cutscene is either one already
 * registered in the map model under cutSceneId, or one built on the fly from the node's own keys.
 * In the built case, a camera object copying the main camera is wrapped in an agent with body,
 * cutscene, reactive and blackboard modules, registered under a per-instance id and added to the
 * player environment. Either way output 0 fires at once, and the terminate handler later fires
 * output 1. Clean unbinds handlers and destroys whatever Execute built.
 */
using Assets.Source.Service;
using Avocadow;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.Event;
using Prisaro.Model;
using Ownion;
using Ownion.Event;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;

namespace Assets.Source.Type.Scenario
{
  public class CutSceneScenarioNode : ScenarioNode
  {
    /// <summary>
    /// Counter shared by all instances; each new node takes the next value, starting at 1000, as
    /// its _cutSceneId.
    /// </summary>
    private static int _cutSceneIds = 1000;
    /// <summary>
    /// Key used when this node builds its own cutscene agent; it is separate from the editor-set
    /// cutSceneId.
    /// </summary>
    private int _cutSceneId = _cutSceneIds++;
    private int _nodeId;
    private MapModel _mapModel;
    private GameObject _gameObject;
    private Agent _agent;
    private ScenarioService _service;
    /// <summary>
    /// Blackboard watched while the camera stays locked after a built cutscene ends.
    /// </summary>
    private BlackboardModule _currentWaiting;
    private PlayerModel _playerModel;

    public CutSceneScenarioNode()
    {
      // -1 selects the built-from-keys path in Execute instead of a registered map cutscene.
      this.cutSceneId = -1;
      this.cutScene = new CutScene();
      this.lockCamera = false;
      this._scenarioType = ScenarioType.CUTSCENE;
    }

    public int cutSceneId { get; set; }

    public bool lockCamera { get; set; }

    public CutScene cutScene { get; set; }

    public static Nodable Create()
    {
      CutSceneScenarioNode sceneScenarioNode = new CutSceneScenarioNode();
      Nodable nodable = new Nodable();
      nodable.decorated = (INodableTarget) sceneScenarioNode;
      sceneScenarioNode.type = 12;
      return nodable;
    }

    public override void Execute(
      ScenarioService service,
      int nodeId,
      AbstractQuest quest,
      bool fromTerminate = false)
    {
      this._nodeId = nodeId;
      this._mapModel = service.GetModel<MapModel>();
      this._playerModel = service.GetModel<PlayerModel>();
      this._service = service;
      // Registered cutscene: play it and wait for its terminate signal.
      if (this.cutSceneId != -1 && this._mapModel.cutScene.ContainsKey(this.cutSceneId))
      {
        service.Dispatcher.Dispatch((IEvent) new MapEvent(MapEvent.PLAY_CUTSCENE, this.cutSceneId, this.lockCamera));
        this._mapModel.cutScene[this.cutSceneId].GetModule<CutSceneModule>().cutSceneTerminate.Bind(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler));
      }
      else if (this.cutSceneId == -1 && this.cutScene.cutSceneKeys.Count > 1)
      {
        // Reached only with cutSceneId -1 and more than one key. With zero or one key nothing
        // plays, but both calls at the end still run. The new camera copies the main camera's clip
        // planes, field of view and transform.
        this._gameObject = new GameObject();
        Camera target = this._gameObject.AddComponent<Camera>();
        target.farClipPlane = Camera.main.farClipPlane;
        target.fieldOfView = Camera.main.fieldOfView;
        target.nearClipPlane = Camera.main.nearClipPlane;
        this._gameObject.transform.position = Camera.main.transform.position;
        this._gameObject.transform.rotation = Camera.main.transform.rotation;
        this._agent = new Agent();
        // For example, generated id 1003 on a quest titled Intro gives the name
        // CutScene_1003_Intro.
        this._gameObject.name = "CutScene_" + (object) this._cutSceneId + "_" + quest.title;
        this._agent.actor = (Avocadow.AI.Core.IActor) new Avocadow.AI.Core.Actor(this._gameObject, new Avocadow.Type.Engine());
        // The first key supplies the starting position and rotation.
        this._agent.AddModule<BodyModule>(new BodyModule(this.cutScene.cutSceneKeys[0].position, this.cutScene.cutSceneKeys[0].rotation, new global::Avocadow.Type.Body()
        {
          boundingSphereRadius = 1f
        }));
        this._agent.AddModule<CutSceneModule>(new CutSceneModule(this.cutScene));
        this._agent.AddModule<ReactiveModule>(new ReactiveModule().AddBehavior((AbstractReactiveBehaviour) new Prisaro.AiScript.CutSceneBehaviour(this.cutScene.interpolatePosition)));
        this._agent.AddModule<BlackboardModule>(new BlackboardModule());
        // Stored under the generated id, the same id sent in PLAY_CUTSCENE below and used by Clean
        // to remove it.
        this._mapModel.cutScene[this._cutSceneId] = this._agent;
        this._agent.GetModule<CutSceneModule>().cutSceneStarted.Bind(new System.Action<CutSceneModule>(this.CutSceneStartedHandler));
        this._agent.GetModule<CutSceneModule>().cutSceneTerminate.Bind(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler));
        this._playerModel.environment.AddAgent(this._agent);
        service.Dispatcher.Dispatch((IEvent) new MapEvent(MapEvent.PLAY_CUTSCENE, this._cutSceneId, this.lockCamera));
      }
      // Output 0 fires right after starting, before the cutscene finishes; output 1 comes from
      // CutSceneTerminateHandler.
      this.actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
      // Slot 2 receives _cutSceneId on every path, including when the registered cutSceneId was
      // played.
      this.assignIntValue.Execute(new Tuple<int, int, int>(2, nodeId, this._cutSceneId));
    }

    private void CutSceneStartedHandler(CutSceneModule module)
    {
      // Only the built path binds this handler, so only built cutscenes switch to CUT_SCENE state
      // here.
      this._service.Dispatcher.Dispatch((IEvent) new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.CUT_SCENE));
    }

    private void CutSceneTerminateHandler(CutSceneModule module)
    {
      // A non-null _agent means this node built the cutscene itself.
      if (this._agent != null)
      {
        BlackboardModule module1 = module.Owner.GetModule<BlackboardModule>();
        // If the blackboard's LockCamera flag is false, the state returns to IN_GAME now;
        // otherwise DataChangedHandler waits for the flag to clear.
        if (!module1.data.Get<bool>("LockCamera"))
        {
          this._service.Dispatcher.Dispatch((IEvent) new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
        }
        else
        {
          this._currentWaiting = module1;
          module1.data.dataChanged.Bind(new System.Action<string>(this.DataChangedHandler));
        }
        this._mapModel.cutScene[this._cutSceneId].GetModule<CutSceneModule>().cutSceneTerminate.Unbind(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler));
        this.actionTerminate.Execute(new Tuple<int, int>(1, this._nodeId));
      }
      else
      {
        // Registered cutscene: unbind from the map entry under cutSceneId; the application state
        // is not changed on this path.
        this._mapModel.cutScene[this.cutSceneId].GetModule<CutSceneModule>().cutSceneTerminate.Unbind(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler));
        this.actionTerminate.Execute(new Tuple<int, int>(1, this._nodeId));
      }
    }

    private void DataChangedHandler(string key)
    {
      // Runs on any key change, but acts only once LockCamera reads false, then stops listening.
      if (this._currentWaiting.data.Get<bool>("LockCamera"))
        return;
      this._currentWaiting.data.dataChanged.Unbind(new System.Action<string>(this.DataChangedHandler));
      this._service.Dispatcher.Dispatch((IEvent) new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
    }

    public override void Clean(AbstractQuest quest)
    {
      // Both the editor id and the generated id are checked, because the handler is bound under
      // one or the other depending on which Execute branch ran.
      if (this._mapModel != null && this._mapModel.cutScene.ContainsKey(this.cutSceneId))
      {
        CutSceneModule module = this._mapModel.cutScene[this.cutSceneId].GetModule<CutSceneModule>();
        if (module.cutSceneTerminate.HasCallback(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler)))
          module.cutSceneTerminate.Unbind(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler));
      }
      if (this._mapModel != null && this._mapModel.cutScene.ContainsKey(this._cutSceneId))
      {
        CutSceneModule module = this._mapModel.cutScene[this._cutSceneId].GetModule<CutSceneModule>();
        if (module.cutSceneTerminate.HasCallback(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler)))
          module.cutSceneTerminate.Unbind(new System.Action<CutSceneModule>(this.CutSceneTerminateHandler));
      }
      // A built agent is removed from the map and from its environment before its camera object is
      // destroyed.
      if (this._agent != null)
      {
        this._mapModel.cutScene.Remove(this._cutSceneId);
        this._agent.environment.RemoveAgent(this._agent);
        this._agent = (Agent) null;
      }
      if (!((Object) this._gameObject != (Object) null))
        return;
      Object.Destroy((Object) this._gameObject);
      this._gameObject = (GameObject) null;
    }
  }
}
