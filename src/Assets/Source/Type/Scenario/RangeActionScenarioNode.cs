/*
 * Watches how far a distant agent is from an origin, which is either another agent or a fixed
 * point, and reports the range circle it is in through actionTerminate. Execute resolves both
 * agents and can place a sized map marker on the distant agent. It then attaches a
 * RangedReactiveBehaviour to that agent's ReactiveModule and subscribes to the locomotion, removal
 * and circle signals. Each circle change recolours the marker, starts or cancels a leave timer,
 * refreshes the follow button and fires an output. With canFollow set, a per-frame update can
 * match the player speed to the origin's speed. Clean undoes the wiring and is also reached from
 * both removal handlers.
 */
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Avocadow.Type;
using UnityEngine.Events;
using AiCore = Avocadow.AI.Core;
using Msa = Avocadow.AI.Core.Msa;
using PlayerEventA = Prisaro.Event.PlayerEvent;
using Avocadow.NodalEditor;
using Prisaro.AiScript;
using Prisaro.Service;
using Assets.Source.Service;
using Assets.Source.View.Map;
using Prisaro.Model;
using Prisaro.Event;
using UIManager;
using Ownion.Event;

namespace Assets.Source.Type.Scenario
{
    public class RangeActionScenarioNode : ScenarioNode
    {
        #region members
        Msa.Agent _originAgent;
        Msa.Agent _distantAgent;
		AssetPoolService _assetPoolService;
		ScenarioService _service;
		PlayerModel _playerModel;
        UpdateService _updateService;
        /// <summary>
        /// Stays -1 until SetInt assigns it; Execute casts it to uint for the agent lookup.
        /// </summary>
        int _originId = -1;
        /// <summary>
        /// Used as the origin only when no agent is found for _originId.
        /// </summary>
        Vector3 _origin = new Vector3();
        int _distantId = -1;
        int _nodeId = -1;
        GameObject _rangeMarker;
        /// <summary>
        /// -1 means no marker exists; RunnerChangedHandler, CircleChanged and Clean check it before
        /// touching the map.
        /// </summary>
        int _markerId = -1;
        /// <summary>
        /// Non-null while the node is active; Execute uses it to tell a repeat call from the first
        /// one.
        /// </summary>
        Msa.Module.ReactiveModule _reactiveModule;
        RangedReactiveBehaviour _behaviour;
        /// <summary>
        /// Last circle index reported by the behaviour, -1 before any report; CanFollow compares it
        /// with exitDistance.Count.
        /// </summary>
        int _circleId = -1;
        Msa.Timer _leaveTimer;
        AbstractQuest _currentQuest;
        /// <summary>
        /// Handed to the behaviour, which reports circle indices through it to CircleChanged.
        /// </summary>
        Signal.Signal<int> _circleChanged = new Signal.Signal<int>();
        bool _isFollowing;
        /// <summary>
        /// Starts fully transparent, is set per circle in CircleChanged and is reset to white by
        /// Clean.
        /// </summary>
        Color _currentColor = new Color(0,0,0,0);
        #endregion members

        #region properties
        public string zoneMarker { get; set; }
        public float markerSize { get; set; }
        /// <summary>
        /// Marker colour per circle index; an index at or past its count uses leaveColor.
        /// </summary>
        public List<Color> colors { get; set; }
        public int numRange { get; set; }
        /// <summary>
        /// Passed unchanged to the behaviour; exitDistance.Count is also the circle index that
        /// starts the leave timer.
        /// </summary>
        public List<float> entryDistance { get; set; }
        public List<float> exitDistance { get; set; }
		public float leaveTime { get; set; }
        public Color leaveColor { get; set; }
        /// <summary>
        /// When true, the quest objective destination is moved to the distant agent whenever its
        /// locomotion changes.
        /// </summary>
        public bool driveObjective { get; set; }
        public bool canFollow { get; set; }
        #endregion properties

        public RangeActionScenarioNode()
		{
			zoneMarker = null;
            markerSize = 0;
			leaveTime = 0;
            driveObjective = true;
            exitDistance = new List<float>();
            entryDistance = new List<float>();
            colors = new List<Color>();
            _scenarioType = ScenarioType.RANGE_ACTION;
		}

		public static Nodable Create()
		{
			var node = new RangeActionScenarioNode();
			var wrapper = new Nodable();
			wrapper.decorated = (INodableTarget)node;
			node.type = (int)ScenarioType.RANGE_ACTION;

			return wrapper;
		}

		#region setter
		/// <summary>
		/// Entry 1 sets the origin agent id; every other entry sets the distant agent id.
		/// </summary>
		public override void SetInt(int entryId, int value)
		{
			if (entryId == 1)
                _originId = value;
            else
                _distantId = value;

        }

        public override void SetVector3(int entryId, Vector3 value)
        {
            if (entryId == 1)
                _origin = value;
        }
        #endregion setter

        #region commands
        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
            // A repeat call while still active only asks the existing behaviour to recompute the
            // range, without adding a second set of subscriptions.
            if (_reactiveModule != null)
            {
                _behaviour.ComputeRange(_reactiveModule.Owner, true);
                return;
            }
            _assetPoolService = service.GetService<AssetPoolService>();
            _playerModel = service.GetModel<PlayerModel>();
            _currentQuest = quest;
            _service = service;
            _updateService = service.GetService<UpdateService>();
            _distantAgent = _playerModel.environment.GetAgentById((uint) _distantId);
            _originAgent = _playerModel.environment.GetAgentById((uint)_originId);
            _nodeId = nodeId;

            // An empty or null zoneMarker means no marker, and the objective is then tracked only
            // when driveObjective is set.
            if (zoneMarker != null && zoneMarker != string.Empty)
            {
                _markerId = MarkerIdProvider.GetNextMarkerId();
                _rangeMarker = _assetPoolService.LoadGameObject(zoneMarker);
                RectTransform rectTransform = _rangeMarker.GetComponent<RectTransform>();
                rectTransform.sizeDelta = new Vector2(markerSize, markerSize);

                // The marker is created and then updated at the distant agent's current position
                // with the current colour.
                service.Dispatcher.Dispatch(new MapEvent(MapEvent.CREATE_MARKER, _markerId, IconViewEnum.QUEST_ASSISTANCE, _rangeMarker, _distantAgent.actor.position, _currentColor));
                _service.Dispatcher.Dispatch(new MapEvent(MapEvent.UPDATE_MARKER, _markerId, IconViewEnum.QUEST_ASSISTANCE, _rangeMarker, _distantAgent.actor.position, _currentColor));

                // In this branch DistantAgentRemovedHandler is not bound, so removal of the
                // distant agent is not observed here.
                _distantAgent.GetModule<Msa.Module.LocomotionModule>().changed.Bind(RunnerChangedHandler);
            }
            else if (driveObjective)
            {
                _distantAgent.GetModule<Msa.Module.LocomotionModule>().changed.Bind(RunnerChangedHandler);
                _distantAgent.removed.Bind(DistantAgentRemovedHandler);
            }

            _circleChanged.Bind(CircleChanged);

            // An existing ReactiveModule on the distant agent is reused; one is added only when
            // the agent has none.
            _reactiveModule = _distantAgent.GetModule<Msa.Module.ReactiveModule>();
            if (_reactiveModule == null)
            {
                _reactiveModule = new Msa.Module.ReactiveModule();
                _distantAgent.AddModule<Msa.Module.ReactiveModule>(_reactiveModule);
            }

            // A found origin agent takes priority; otherwise the behaviour measures from the fixed
            // _origin point.
            if (_originAgent != null)
                _behaviour = new RangedReactiveBehaviour(entryDistance, exitDistance, _originAgent, _circleChanged);
            else
                _behaviour = new RangedReactiveBehaviour(entryDistance, exitDistance, _origin, _circleChanged);

            _reactiveModule.AddBehavior(_behaviour);
            // Binding behaviourRemoved lets a removal by other code, such as
            // StopRangeActionScenarioNode matching against service.behaviours, end this node
            // through Clean.
            _reactiveModule.behaviourRemoved.Bind(BehaviourRemovedHandler);
            _service.behaviours.Add(_behaviour);

            // OnUpdate keeps running until _originAgent becomes null.
            if (canFollow)
            {
                _updateService.updated.Bind(OnUpdate);
                CanFollow();
            }
        }

        #region button
        public void ButtonClickHandler()
        {
            StartFollowingOrigin();
        }
        #endregion button

        /// <summary>
        /// Reacts only to this node's behaviour; the references are cleared before Clean so that
        /// Clean does not try to remove a behaviour that is already gone.
        /// </summary>
        private void BehaviourRemovedHandler(AiCore.Msa.Module.Reactive.AbstractReactiveBehaviour behaviour)
        {
            if (behaviour == _behaviour)
            {
                if (_reactiveModule.behaviourRemoved.HasCallback(BehaviourRemovedHandler))
                    _reactiveModule.behaviourRemoved.Unbind(BehaviourRemovedHandler);
                _reactiveModule = null;
                _behaviour = null;
                Clean(_currentQuest);
            }
        }

        private void DistantAgentRemovedHandler(Msa.Agent origin)
        {
            Clean(_currentQuest);
        }

        /// <summary>
        /// A manual speed change by the player ends following; CanFollow may then offer the button
        /// again.
        /// </summary>
        private void SpeedManuallyChangedHandler(float speed)
        {
            StopFollowingOrigin();
            CanFollow();
        }

        /// <summary>
        /// The speedManuallyChanged binding is what lets the player cancel following; the guard
        /// keeps it from being bound twice.
        /// </summary>
        private void StartFollowingOrigin()
        {
            if (!_isFollowing)
            {
                UniqueButtonManager.instance.HideUniqueButton(6);
                _playerModel.speedManuallyChanged.Bind(SpeedManuallyChangedHandler);
                _service.Dispatcher.Dispatch(new Ownion.Event.MVCEvent<float>(PlayerEventA.SET_SPEED, GetOriginSpeed()));
                _isFollowing = true;
            }
        }

        private void StopFollowingOrigin()
        {
            if (_isFollowing)
            {
                _playerModel.speedManuallyChanged.Unbind(SpeedManuallyChangedHandler);
                _isFollowing = false;
            }
        }

        /// <summary>
        /// The button is hidden when the circle index equals exitDistance.Count or the origin is
        /// not moving; it is shown only when the origin moves and nothing is being followed yet.
        /// </summary>
        private void CanFollow()
        {
            if (canFollow)
            {
                bool noSpeed = Mathf.Approximately(GetOriginSpeed(),0);
                if (_circleId == exitDistance.Count || noSpeed)
                {
                    UIManager.UniqueButtonManager.instance.HideUniqueButton(6);
                    StopFollowingOrigin();
                }
                else if (_isFollowing == false && !noSpeed)
                {
                    Button startButton = UniqueButtonManager.instance.ShowUniqueButton(6, true);
                    startButton.onClick.AddListener(ButtonClickHandler);
                }
            }
        }

        private void RunnerChangedHandler(Msa.Environment environment)
        {
            if (driveObjective)
            {
                _currentQuest.objective.ChangeDestination(_currentQuest.objective.targetMap, _distantAgent.actor.position);
            }
            if (_markerId != -1)
            {
                _service.Dispatcher.Dispatch(new MapEvent(MapEvent.UPDATE_MARKER, _markerId, IconViewEnum.QUEST_ASSISTANCE, _rangeMarker, _distantAgent.actor.position, _currentColor));
            }
        }

        /// <summary>
        /// A null origin, either never found or cleared by Clean, makes this handler unbind itself.
        /// While following, it resends the origin speed every frame; otherwise it re-evaluates the
        /// button.
        /// </summary>
        private void OnUpdate(float time)
        {
            if (_originAgent == null)
            {
                StopFollowingOrigin();
                _updateService.updated.Unbind(OnUpdate);
            }
            else if (_isFollowing)
            {
                _service.Dispatcher.Dispatch(new Ownion.Event.MVCEvent<float>(PlayerEventA.SET_SPEED, GetOriginSpeed()));
            }
            else
            {
                CanFollow();
            }
        }

        /// <summary>
        /// Example: targetSpeed 3 and maxSpeed 2.5 give 2.5, but if the current speed is 0.1, below
        /// 0.15, the result is 0.
        /// </summary>
        private float GetOriginSpeed()
        {
            var locomotionModule = _originAgent.GetModule<Msa.Module.LocomotionModule>();
            float speed = Mathf.Min(locomotionModule.engine.targetSpeed, locomotionModule.engine.maxSpeed);
            if (locomotionModule.engine.speed < 0.15f)
                speed = 0f;
            return speed;
        }

        /// <summary>
        /// Example with three exit distances: index 3 starts a timer of leaveTime, and any later
        /// index below 3 cancels it before the output fires.
        /// </summary>
        private void CircleChanged(int circleId)
        {
            _circleId = circleId;
            if (_markerId != -1)
            {
                // The new colour reaches the map only on the next marker update from
                // RunnerChangedHandler.
                _currentColor = circleId < colors.Count ? colors[circleId] : leaveColor;
            }

            if (circleId == exitDistance.Count)
            {
                // The timer runs on the origin agent's environment when there is one, otherwise on
                // the distant agent's.
                _leaveTimer = new Msa.Timer(leaveTime, false, _originAgent != null ? _originAgent.environment : _distantAgent.environment);
                _leaveTimer.stopped.Bind(LeaveMaxRangeHandler);
                _leaveTimer.Start();
            }
            else
                if (_leaveTimer != null)
                {
                    // The stopped signal is disposed before Stop, so that cancelling does not
                    // reach LeaveMaxRangeHandler through that signal.
                    _leaveTimer.stopped.Dispose();
                    _leaveTimer.Stop();
                    _leaveTimer = null;
                }

            CanFollow();

            // The output index is the circle index itself, paired with this node's id.
            actionTerminate.Execute(new Tuple<int, int>(circleId, _nodeId));
        }

        /// <summary>
        /// Uses an output past every circle, entryDistance.Count + 1; with three entry distances
        /// that is 4.
        /// </summary>
        public void LeaveMaxRangeHandler(Msa.Timer a)
        {
            actionTerminate.Execute(new Tuple<int, int>(entryDistance.Count + 1, _nodeId));
        }

        /// <summary>
        /// Tolerates partial setup, since each step checks its own field or binding first.
        /// </summary>
        public override void Clean(AbstractQuest quest)
        {
            if (_markerId != -1)
            {
                _service.Dispatcher.Dispatch(new MapEvent(MapEvent.REMOVE_MARKER, _markerId, true));
                _assetPoolService.DestroyAsset(zoneMarker, _rangeMarker,false);
            }
            if (_distantAgent != null)
            {
                Msa.Module.LocomotionModule locomotionModule = _distantAgent.GetModule<Msa.Module.LocomotionModule>();
                if (locomotionModule != null)
                {
                    if (locomotionModule.changed.HasCallback(RunnerChangedHandler))
                        locomotionModule.changed.Unbind(RunnerChangedHandler);
                }
                if (canFollow)
                {
                    StopFollowingOrigin();
                    UIManager.UniqueButtonManager.instance.HideUniqueButton(6);
                }
            }
            if (_reactiveModule != null && _reactiveModule.behaviourRemoved.HasCallback(BehaviourRemovedHandler))
            {
                _reactiveModule.behaviourRemoved.Unbind(BehaviourRemovedHandler);
                if (_behaviour != null)
                {
                    _reactiveModule.RemoveBehaviour(_behaviour);
                    _service.behaviours.Remove(_behaviour);
                    _behaviour = null;
                }
            }
            if (_distantAgent != null && _distantAgent.removed.HasCallback(DistantAgentRemovedHandler))
                _distantAgent.removed.Unbind(DistantAgentRemovedHandler);

            _circleChanged.Dispose();
            _service = null;
            _markerId = -1;
            _rangeMarker = null;
            // Clearing these lets the next Execute run the full setup, and a null _originAgent
            // makes OnUpdate unbind itself on its next call.
            _reactiveModule = null;
            _originAgent = null;
            _currentColor = Color.white;
            if (_leaveTimer != null)
            {
                _leaveTimer.stopped.Dispose();
                _leaveTimer.Stop();
                _leaveTimer = null;
            }
        }
        #endregion command
    }
}
