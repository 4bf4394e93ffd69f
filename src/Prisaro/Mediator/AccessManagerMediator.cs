/*
 * Places the current map's paddock, custom places and exits into the player's agent environment,
 * and turns walking into an exit gate into a scene change. ModelsReady reads the current map graph
 * node. For the paddock, each custom place and each outgoing edge, it either dispatches a map
 * marker at once or adds an agent whose resumed callback creates the marker later and records it
 * as visible. Each exit also gets a gate agent whose vision reports the player; on sight, LoadMap
 * plays the transition screen, waits for its TransitionIn state to end and then loads the
 * neighbouring scene at a forced entry point. While a challenge is active a confirmation popup
 * comes first, and cancelling it teleports the player instead of leaving. The chosen gate agent
 * and the transition watcher are kept in fields shared by these callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Avocadow.Type;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Message.Body;
using AvocadowCore.AI.Core.Msa.Module.Animation;
using Avocadow.Collections;
using Ownion.Mediator;
using Ownion.Event;
using OwnionLang.Model;
using Prisaro.Collection.Graph;
using Prisaro.Event;
using Prisaro.Type.Enum;
using Prisaro.Service;
using Prisaro.Model;
using QuestTool.Type;
using QuestTool.Enum;
using QuestTool.Map;
using UIManager;
using System.Collections.Generic;
using System.Text;
using OwnionLang.Type;
using Assets.Source.Type.Enum;
using Assets.Source.Service;
using Prisaro.Asset;
using Prisaro.Helper;
using Avocadow.Enum;
using Assets.Source.View.Map;

namespace Prisaro.Mediator
{
    public class AccessManagerMediator : AbstractMediator
    {
        /// <summary>
        /// Translation references used to name the activity the player would abandon, in the
        /// leave-confirmation popup title.
        /// </summary>
        [SerializeField]
        private ActivityTranslations _activityTranslations;
        [SerializeField]
        private BuyingConfirmationTranslations _buyingConfirmationTranslations;


        /// <summary>
        /// Services and models resolved in Initialize; the activity and quest models are the
        /// per-scene duplicates keyed by the map's sceneId.
        /// </summary>
        AssetPoolService _assetPoolService;
        UpdateService _updateService;
        ActivityModel _activityModel;
        LangModel _langModel; 
        MapModel _mapModel;
        NavigationModel _navigationModel;
        PlayerModel _playerModel;
        QuestModel _questModel;
        UIModel _uiModel;
        /// <summary>
        /// Gate agents, one per outgoing edge of the current map node, in edge order; LoadMap and
        /// CancelPopupHandler scan them for the first one that sees the player.
        /// </summary>
        private List<Agent> _agents = new List<Agent>();
        /// <summary>
        /// Per gate agent id: the access where the player arrives in the neighbouring map, used as
        /// the forced loading location in UpdateNextFrame.
        /// </summary>
        private Dictionary<uint, Access> _agentIdToEntryAccess = new Dictionary<uint, Access>();
        /// <summary>
        /// Per gate agent id: the exit access on this map, whose map field names the neighbouring
        /// map; read by ExitResumedHandler, TeleportPlayerHandler and UpdateNextFrame.
        /// </summary>
        private Dictionary<uint, Access> _agentIdToExitAccess = new Dictionary<uint, Access>();
        /// <summary>
        /// Per custom-place agent id, so CustomPlaceResumed can find which place its agent stands
        /// for.
        /// </summary>
        private Dictionary<uint, CustomPlace> _agentIdToCustomPlace = new Dictionary<uint, CustomPlace>();
        /// <summary>
        /// Transition screen watcher fetched in LoadMap or CancelPopupHandler and read again in the
        /// state-exit handler bound to it.
        /// </summary>
        StateMachineWatcher _watcher;
        /// <summary>
        /// Gate that saw the player when the transition started; null when none did, in which case
        /// neither the teleport nor the scene load happens.
        /// </summary>
        Agent _gateAgent;

        public AccessManagerMediator() { }
        /// <summary>
        /// Order matters: _mapModel must be resolved before the two WaitDuplicate calls, since they
        /// use its sceneId to pick this scene's activity and quest models.
        /// </summary>
        public override void Initialize()
        {
            _assetPoolService = GetService<AssetPoolService>();

            _updateService = GetService<UpdateService>();

            _langModel = WaitModel<LangModel>();
            _mapModel = WaitModel<MapModel>();
            _navigationModel = WaitModel<NavigationModel>();
            _playerModel = WaitModel<PlayerModel>();

            _uiModel = GetModel<UIModel>(); 
            _activityModel = WaitDuplicate<ActivityModel>(_mapModel.sceneId);
            _questModel = WaitDuplicate<QuestModel>(_mapModel.sceneId); 
        }

        public override void ModelsReady()
        {
            GraphNode<WorldMap> currentMapNode = _mapModel.CurrentMapGraphNode();
            Vector3 spawnPosition = _mapModel.CurrentMapGraphNode().Content.spawnPosition;

            // Paddock marker: shown at once if this scene's paddock was already marked visible,
            // otherwise deferred to a marker-less agent at the spawn position.
            if (currentMapNode.Content.enableSpawn)
            {
                // The paddock key is PADDOCK + sceneId, so each scene has its own entry in
                // visibleActivity.
                if (_activityModel.visibleActivity.Contains(ActivityVisibilityOffsetEnum.PADDOCK + _mapModel.sceneId))
                {
                    Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, MarkerIdProvider.GetNextMarkerId(), CustomPlaceEnum.PADDOCK, IconViewEnum.CUSTOM_PLACE, _assetPoolService.LoadGameObject(_mapModel.CurrentMapGraphNode().Content.spawnMarker), spawnPosition));
                }
                else
                {
                    // The agent has only a small body (radius 2) and an activation frustum of 25;
                    // its job here is to fire resumed, after which PaddockResumedHandler shows the
                    // marker.
                    Agent agent = new Agent();
                    Body body = new Body();
                    Activation activation = new Activation();

                    body.boundingSphereRadius = 2f;
                    activation.frustumSize = 25f;

                    agent.AddModule<BodyModule>(new BodyModule(spawnPosition, Quaternion.identity, body));
                    agent.AddModule<ActivationModule>(new ActivationModule(activation));

                    agent.GetModule<ActivationModule>().resumed.Bind(PaddockResumedHandler);

                    _playerModel.environment.AddAgent(agent);
                }
            }

            for (int i = 0; i < currentMapNode.Content.customPlaces.Count; i++)
            {
                CustomPlace customPlace = currentMapNode.Content.customPlaces[i];

                // Custom place key is CUSTOM_PLACE + sceneId * 1000 + placeId; for example sceneId
                // 3 and placeId 7 give CUSTOM_PLACE + 3007.
                if (_activityModel.visibleActivity.Contains(ActivityVisibilityOffsetEnum.CUSTOM_PLACE + _mapModel.sceneId * 1000 + customPlace.placeId))
                {
                    Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, MarkerIdProvider.GetNextMarkerId(), (CustomPlaceEnum)customPlace.placeId, IconViewEnum.CUSTOM_PLACE, _assetPoolService.LoadGameObject(customPlace.marker), customPlace.position));
                }
                else
                {
                    Agent agent = new Agent();
                    Body body = new Body();
                    Activation activation = new Activation();

                    body.boundingSphereRadius = 2f;
                    activation.frustumSize = 25f;

                    agent.AddModule<BodyModule>(new BodyModule(customPlace.position, Quaternion.identity, body));
                    agent.AddModule<ActivationModule>(new ActivationModule(activation));

                    // Recorded so CustomPlaceResumed can map the agent back to its place when it
                    // fires.
                    _agentIdToCustomPlace[agent.id] = customPlace;

                    agent.GetModule<ActivationModule>().resumed.Bind(CustomPlaceResumed);

                    _playerModel.environment.AddAgent(agent);
                }
            }
            // One gate per outgoing edge; each edge's content is read as a MapEdgeConnection
            // holding the exit on this map and the entry on the neighbouring one.
            for (int j = 0; j < currentMapNode.Edges.Count; j++)
            {
                GraphEdge<WorldMap> edge = currentMapNode.Edges[j];

                MapEdgeConnection mapEdge = edge.content as MapEdgeConnection;

                Access exitAccess = mapEdge.exitAccess;

                // Creates a GameObject named after the destination map, parented to this mediator
                // and placed at the exit position.
                GameObject gateHolder = new GameObject("Exit to " + exitAccess.map.ToString());

                gateHolder.transform.SetParent(transform);

                gateHolder.transform.position = exitAccess.position;

                Agent gateAgent = new Agent();

                Body gateBody = new Body();
                Vision gateVision = new Vision();
                Activation gateActivation = new Activation();

                // Gate detection: vision covers all directions with radius 7, raised to 12 in
                // scene 5, and its body radius is 5.
                gateBody.boundingSphereRadius = 5f;
                gateVision.visionFieldOfView = 360f;
                gateVision.visionSphereRadius = 7f + ((this._mapModel.sceneId == 5) ? 5f : 0f);
                gateActivation.frustumSize = 25f;

                gateVision.visionType = UpdateMethod.UNSCALED;

                gateAgent.AddModule<BodyModule>(new BodyModule(exitAccess.position, Quaternion.identity, gateBody));
                gateAgent.AddModule<VisionModule>(new VisionModule(gateVision));
                gateAgent.AddModule<ActivationModule>(new ActivationModule(gateActivation));

                VisionModule gateVisionModule = gateAgent.GetModule<VisionModule>();
                // Only the player's agent id triggers PlayerOnSightHandler.
                gateVisionModule.BindOnSight(_playerModel.agent.id, PlayerOnSightHandler);

                // All three registrations are keyed by the gate agent's id, which the lookups in
                // UpdateNextFrame and TeleportPlayerHandler rely on.
                this._agents.Add(gateAgent);
                this._agentIdToEntryAccess[gateAgent.id] = mapEdge.entryAccess;
                this._agentIdToExitAccess[gateAgent.id] = exitAccess;

                _playerModel.environment.AddAgent(gateAgent);


                // Exit marker key is EXIT + sceneId * 10 + destination map id; for example scene 3
                // leading to map 4 gives EXIT + 34. Unlike the paddock and custom places, the gate
                // agent is created either way because it also handles leaving.
                if (_activityModel.visibleActivity.Contains(ActivityVisibilityOffsetEnum.EXIT + _mapModel.sceneId * 10 + exitAccess.map))
                {
                    Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, MarkerIdProvider.GetNextMarkerId(), (CustomPlaceEnum)exitAccess.map, IconViewEnum.CUSTOM_PLACE, _assetPoolService.LoadGameObject(exitAccess.marker), exitAccess.position));
                }
                else
                {
                    gateAgent.GetModule<ActivationModule>().resumed.Bind(ExitResumedHandler);
                }
            }
        }

        /// <summary>
        /// Unbinds itself first so the marker is created and recorded once per agent, then stores
        /// the key so the next ModelsReady in this scene shows the marker directly.
        /// </summary>
        private void CustomPlaceResumed(ActivationModule activation)
        {
            activation.resumed.Unbind(CustomPlaceResumed);

            CustomPlace customPlace = _agentIdToCustomPlace[activation.Owner.id];

            Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, MarkerIdProvider.GetNextMarkerId(), (CustomPlaceEnum)customPlace.placeId, IconViewEnum.CUSTOM_PLACE, _assetPoolService.LoadGameObject(customPlace.marker), customPlace.position));
            Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.SET_VISIBLE_ACTIVITY, _mapModel.sceneId, ActivityVisibilityOffsetEnum.CUSTOM_PLACE + _mapModel.sceneId * 1000 + customPlace.placeId));
        }

        /// <summary>
        /// Same pattern as CustomPlaceResumed for an exit, using the EXIT key computed in
        /// ModelsReady.
        /// </summary>
        private void ExitResumedHandler(ActivationModule activation)
        {
            activation.resumed.Unbind(ExitResumedHandler);
            Access exitAccess = _agentIdToExitAccess[activation.Owner.id];

            Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, MarkerIdProvider.GetNextMarkerId(), (CustomPlaceEnum)exitAccess.map, IconViewEnum.CUSTOM_PLACE, _assetPoolService.LoadGameObject(exitAccess.marker), exitAccess.position));
            Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.SET_VISIBLE_ACTIVITY, this._mapModel.sceneId, ActivityVisibilityOffsetEnum.EXIT + _mapModel.sceneId * 10 + exitAccess.map));
        }

        /// <summary>
        /// Same pattern for the paddock, reading the spawn position and marker from the current map
        /// node again rather than from a stored agent mapping.
        /// </summary>
        private void PaddockResumedHandler(ActivationModule activation)
        {
            activation.resumed.Unbind(PaddockResumedHandler);

            Vector3 spawnPosition = _mapModel.CurrentMapGraphNode().Content.spawnPosition;

            Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, MarkerIdProvider.GetNextMarkerId(), CustomPlaceEnum.PADDOCK, IconViewEnum.CUSTOM_PLACE, _assetPoolService.LoadGameObject(_mapModel.CurrentMapGraphNode().Content.spawnMarker), spawnPosition));
            Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.SET_VISIBLE_ACTIVITY, _mapModel.sceneId, ActivityVisibilityOffsetEnum.PADDOCK + _mapModel.sceneId));
        }

        /// <summary>
        /// Runs when a gate sees the player. With no active challenge the map changes immediately;
        /// otherwise the player is braked and frozen and asked to confirm leaving.
        /// </summary>
        private void PlayerOnSightHandler(Agent horse)
        {
            if (this._questModel.challengeActive == null)
            {
                this.LoadMap();
            }
            else
            {
                AbstractPopupView popup = PopupManager.instance.PushView((int)BuyingConfirmationView.BuyingConfirmationViewId.POPUP_CONFIRM_LEAVE_ACTIVITY);

                var activityOnStack = false;
                var storyQuestOnStack = false;
                var personnalityStampsOnStack = false;

                // Without a navigation model all three flags stay false when the last activity is
                // looked up.
                if (this._navigationModel != null)
                {
                    activityOnStack = this._navigationModel.StackContains(ObjectiveType.CHALLENGE);
                    storyQuestOnStack = this._navigationModel.StackContains(ObjectiveType.STORY_QUEST);
                    personnalityStampsOnStack = this._navigationModel.StackContains(ObjectiveType.PERSONNALITY_STAMPS);
                }

                StringBuilder text = new StringBuilder();

                // The title text is loaded from its translation file, its ACTIVITY_VAR placeholder
                // is replaced with the translated name of the last activity on the stack, and the
                // result is upper-cased.
                TranslationTuple lastActivity = LeaveActivitiesHelper.FindLastActivityOnStack(_activityTranslations, activityOnStack, storyQuestOnStack, personnalityStampsOnStack);

                text.Append(_langModel.GetText(_langModel.LoadFileFromName(_buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.file), _buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.key));
                text = text.Replace(ActivityTranslations.ACTIVITY_VAR, _langModel.GetText(_langModel.LoadFileFromName(lastActivity.file), lastActivity.key));

                popup.UpdateText("Title", text.ToString().ToUpper());

                popup.validateSignal.Bind(ValidatePopupHandler);
                popup.cancelSignal.Bind(CancelPopupHandler);

                // Validation is disabled only when a main quest is active, in RUNNING state, and
                // has leaveMapEnable set; every other case, including no main quest, enables it.
                popup.validationButton.interactable = _questModel.mainQuestActive == null ||
                                                      _questModel.mainQuestActive != null &&
                                                      (_questModel.mainQuestActive.state != QuestState.RUNNING ||
                                                       _questModel.mainQuestActive.state == QuestState.RUNNING && !_questModel.mainQuestActive.leaveMapEnable);

                // The freeze stays on until ValidatePopupHandler or CancelPopupHandler dispatches
                // FREEZE false.
                Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.START_BRAKE_FULL, true));
                Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, true));
            }
        }

        /// <summary>
        /// Confirming leave closes the popup, cancels running activities, unfreezes the player and
        /// follows the normal LoadMap path.
        /// </summary>
        private void ValidatePopupHandler(int popupId)
        {
            PopupManager.instance.PopView();
            Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.CANCEL_ACTIVITIES));
            Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));

            this.LoadMap();
        }

        /// <summary>
        /// Declining still plays the transition, but its end teleports the player instead of
        /// loading a scene.
        /// </summary>
        private void CancelPopupHandler(int popupId)
        {
            PopupManager.instance.PopView();

            _watcher = _uiModel.animatedUICollection[AnimatedUIEnum.TRANSITION_SCREEN].GetBehaviour<StateMachineWatcher>();
            _watcher.stateExit.Bind(TeleportPlayerHandler);

            Dispatcher.Dispatch(new UIEvent(UIEvent.PLAY_ANIMATED_UI, AnimatedUIEnum.TRANSITION_SCREEN));
            Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.FREEZE, false));

            this._gateAgent = null;

            // Picks the first gate, in _agents order, whose vision reports the player (IsOnSight
            // not -1); the loop stops as soon as one is found.
            for (int i = 0; i < _agents.Count && this._gateAgent == null; i++)
            {
                if (_agents[i].GetModule<VisionModule>().IsOnSight(_playerModel.agent) != -1)
                {
                    this._gateAgent = _agents[i];
                }
            }
        }

        /// <summary>
        /// Acts only on the exit of Base Layer.TransitionIn while still bound; disposing stateExit
        /// then keeps it from running again.
        /// </summary>
        private void TeleportPlayerHandler(AnimatorStateInfo info)
        {
            if (info.IsName("Base Layer.TransitionIn") && _watcher.stateExit.HasCallback(TeleportPlayerHandler))
            {
                _watcher.stateExit.Dispose();

                if (this._gateAgent != null)
                {
                    Access gateOppositeAccess = _agentIdToExitAccess[this._gateAgent.id];

                    // Finds the neighbouring map node the gate leads to, then its edge back to the
                    // current map; that edge's entry access is where the player is placed, which
                    // is this map's arrival point from that neighbour.
                    GraphNode<WorldMap> mapFacingGate = _mapModel.mapGraph.SearchNode(delegate (GraphNode<WorldMap> n)
                    {
                        return n.Content.id == gateOppositeAccess.map;
                    });

                    foreach (GraphEdge<WorldMap> edge in mapFacingGate.Edges)
                    {
                        MapEdgeConnection mapEdge = edge.content as MapEdgeConnection;

                        if (edge.endNode.Content.id == _mapModel.CurrentMapGraphNode().Content.id)
                        {
                            Vector3 position = mapEdge.entryAccess.position;
                            Quaternion rotation = mapEdge.entryAccess.rotation;

                            Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.TELEPORT_TO_POSITION, position, rotation, false));
                            // Camera reset follows the teleport so the view matches the new
                            // position.
                            Dispatcher.Dispatch(new MVCEvent(CameraEvent.RESET));

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the map change: plays the transition, records which gate sees the player, and
        /// waits for the TransitionIn state to end.
        /// </summary>
        private void LoadMap()
        {
            Dispatcher.Dispatch(new UIEvent(UIEvent.PLAY_ANIMATED_UI, AnimatedUIEnum.TRANSITION_SCREEN));

            _watcher = _uiModel.animatedUICollection[AnimatedUIEnum.TRANSITION_SCREEN].GetBehaviour<StateMachineWatcher>();

            this._gateAgent = null;

            for (int i = 0; i < _agents.Count && this._gateAgent == null; i++)
            {
                if (_agents[i].GetModule<VisionModule>().IsOnSight(_playerModel.agent) != -1)
                {
                    this._gateAgent = _agents[i];
                }
            }

            _watcher.stateExit.Bind(ExitTransitionInHandler);
        }

        /// <summary>
        /// Runs once at the end of TransitionIn; speed 0 leaves the screen covered, and the scene
        /// load is pushed to the next update tick through UpdateNextFrame.
        /// </summary>
        private void ExitTransitionInHandler(AnimatorStateInfo info)
        {
            if(info.IsName("Base Layer.TransitionIn") && _watcher.stateExit.HasCallback(ExitTransitionInHandler))
            {
                // Freezing animation on last frame.
                _uiModel.animatedUICollection[AnimatedUIEnum.TRANSITION_SCREEN].speed = 0;

                _watcher.stateExit.Dispose();

                _updateService.updated.Bind(UpdateNextFrame);
            }
        }

        /// <summary>
        /// Unbinds first so it runs a single time. Forces the next load to place the player at the
        /// neighbour's entry access, then loads that map's scene by name; with no gate found
        /// nothing is loaded and the transition stays frozen.
        /// </summary>
        private void UpdateNextFrame(float a)
        {
            _updateService.updated.Unbind(UpdateNextFrame);

            if (this._gateAgent != null)
            {
                Access entryAccess = _agentIdToEntryAccess[this._gateAgent.id];
                Access exitAccess = _agentIdToExitAccess[this._gateAgent.id];

                GraphNode<WorldMap> mapToLoad = _mapModel.mapGraph.SearchNode(delegate (GraphNode<WorldMap> n)
                {
                    return n.Content.id == exitAccess.map;
                });

                _mapModel.ForceNextLoadingLocation(entryAccess.position, entryAccess.rotation);
                _mapModel.ForceNextLoadingMap(mapToLoad.Content);

                SceneManager.LoadScene(mapToLoad.Content.sceneName);
            }
        }
    }
}
