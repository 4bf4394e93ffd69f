/*
 * Runs a quest step where the player must pass a sequence of checkpoints while staying inside a
 * ring around a centre point. Execute puts a checkpoint marker, with an agent that watches for the
 * player, on the first point. It also adds a two-ring reactive behaviour to the player agent and
 * loads ring and trigger markers. Each time the checkpoint agent sees the player,
 * PlayerOnSightHandler moves the agent on to the next point. Once the rings are shown, a ring
 * change reported on _circleChanged ends the step through CircleChanged. Clean tears everything
 * down once and resets progress, so Execute can run again.
 */
using Assets.Source.Service;
using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Module.Reactive;
using Avocadow.Controller;
using Avocadow.Collections;
using Avocadow.Enum;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Prisaro.AiScript;
using Prisaro.Model;
using QuestTool.Scenario;
using Signal;
using System.Collections.Generic;
using UnityEngine;

using Agent = Avocadow.AI.Core.Msa.Agent;
using Body = Avocadow.Type.Body;
using Engine = Avocadow.Type.Engine;

namespace Assets.Source.Type.Scenario
{
    public class TurnAroundScenarioNode : ScenarioNode
    {
        private QuestTool.Type.AbstractQuest _quest;

        private ScenarioService _service;

        private Prisaro.Model.PlayerModel _playerModel;

        private ReactiveModule _reactiveModule;

        private Agent _agent;

        /// <summary>
        /// Handed to the RangedReactiveBehaviour; CircleChanged is bound to it only after the first
        /// checkpoint is passed, and it is unbound in RemoveFeedback.
        /// </summary>
        private readonly Signal<int> _circleChanged = new Signal<int>();

        private int _nodeId;

        /// <summary>
        /// Index of the checkpoint the agent sits on, where 0 is points[0]; a value equal to
        /// points.Count stands for a return to points[0]. Clean resets it to 0.
        /// </summary>
        private int _currentPoint;

        /// <summary>
        /// Makes Clean do its teardown only once per Execute.
        /// </summary>
        private bool _cleaned;

        private GameObject _checkpoint;

        private GameObject _limitMin;

        private GameObject _limitMax;

        private GameObject _currentTrigger;

        private GameObject _nextTrigger;

        private AssetPoolService _assetPoolService;

        public bool driveQuest { get; set; }
        /// <summary>
        /// Centre of both ring markers and of the reactive behaviour; set through SetVector3 entry
        /// 0.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }

        public int numPoint { get; set; }
        /// <summary>
        /// Ring radii around position; the gap maxDistance - minDistance also sizes the
        /// checkpoint's sight radius and the trigger markers.
        /// </summary>
        public float minDistance { get; set; }
        public float maxDistance { get; set; }
        /// <summary>
        /// Checkpoint positions in visiting order; Execute reads points[0], so the list must not be
        /// empty.
        /// </summary>
        public List<Vector3> points { get; set; }

        /// <summary>
        /// Wraps a fresh node in a Nodable with its centre at the origin, no rotation and an empty
        /// point list.
        /// </summary>
        public static Nodable Create()
        {
            var target = new TurnAroundScenarioNode();
            var nodable = new Nodable();
            nodable.decorated = target;

            target.type = (int) ScenarioType.TURN_AROUND;
            target.position = new Vector3();
            target.rotation = Quaternion.identity;
            target.points = new List<Vector3>();

            return nodable;
        }

        public override void SetVector3(int entryId, Vector3 value)
        {
            if (entryId == 0)
            {
                position = value;
            }
        }

        /// <summary>
        /// _service and _playerModel are set first because CreateAgent, CreateReactiveBehaviour and
        /// CreateFeedback all read them.
        /// </summary>
        public override void Execute(ScenarioService service, int nodeId, QuestTool.Type.AbstractQuest quest, bool fromTerminate = false)
        {
            _quest = quest;
            _nodeId = nodeId;
            _cleaned = false;
            _service = service;
            _playerModel = _service.GetModel<PlayerModel>();

            _agent = CreateAgent();

            CreateReactiveBehaviour();

            CreateFeedback();

            if (driveQuest)
            {
                // Points the quest objective at the first checkpoint on the current target map.
                _quest.objective.ChangeDestination(_quest.objective.targetMap, points[0]);
            }
        }

        /// <summary>
        /// The sight sphere has radius maxDistance - minDistance and a 360 degree field, so the
        /// player is seen from any side once that close. For example, radii 10 and 30 give a sight
        /// radius of 20 and an activation frustum of 10.
        /// </summary>
        private Agent CreateAgent()
        {
            _checkpoint = _assetPoolService.LoadGameObject("Prefabs/Marker/VisualCheckpoint");
            _checkpoint.transform.position = points[0];
            _checkpoint.transform.SetParent(_service.root.transform);

            var agent = new Agent();
            var body = new Body();
            var vision = new Vision();
            var activation = new Activation();

            body.boundingSphereRadius = 5;
            vision.visionFieldOfView = 360;
            vision.visionSphereRadius = maxDistance - minDistance;
            activation.frustumSize = (maxDistance - minDistance) * 0.5f;
            vision.visionType = UpdateMethod.TIMED;
            
            agent.AddModule(new BodyModule(_checkpoint.transform.position, Quaternion.identity, body));
            agent.AddModule(new VisionModule(vision));
            agent.AddModule(new ActivationModule(activation));

            // The pooled checkpoint marker becomes the agent's actor, which is how Clean returns
            // it to the pool and how PlayerOnSightHandler shows or hides it.
            agent.actor = new Avocadow.AI.Core.Actor(_checkpoint, new Engine());
            _playerModel.environment.AddAgent(agent);

            var module = agent.GetModule<VisionModule>();
            // Sightings are filtered to the player agent's id; each one advances the checkpoint
            // sequence.
            module.BindOnSight(_playerModel.agent.id, PlayerOnSightHandler);

            return agent;
        }

        /// <summary>
        /// Both range lists hold the two radii, centred on position; the module is added to the
        /// player agent, not to the checkpoint agent.
        /// </summary>
        private void CreateReactiveBehaviour()
        {
            _reactiveModule = new ReactiveModule();

            _reactiveModule.AddBehavior(new RangedReactiveBehaviour(
                new List<float> { minDistance, maxDistance },
                new List<float> { minDistance, maxDistance },
                position, _circleChanged));
            // Lets the node drop its reference if the ranged behaviour is removed elsewhere, so
            // Clean does not touch the module again.
            _reactiveModule.behaviourRemoved.Bind(BehaviourRemovedHandler);

            _playerModel.agent.AddModule(_reactiveModule);
        }

        /// <summary>
        /// Loads two ring markers and two trigger markers, all hidden until the first checkpoint is
        /// passed; the current trigger is white and the next one red.
        /// </summary>
        private void CreateFeedback()
        {
            _limitMin = _assetPoolService.LoadGameObject("Quests/Quest/PersonalityStamp/MagicFire/LimitMin");
            _limitMin.SetActive(false);
            _limitMin.transform.SetParent(_service.root.transform);
                
            _limitMax = _assetPoolService.LoadGameObject("Quests/Quest/PersonalityStamp/MagicFire/LimitMax");
            _limitMax.SetActive(false);
            _limitMax.transform.SetParent(_service.root.transform);
            
            _currentTrigger = _assetPoolService.LoadGameObject("Quests/Quest/PersonalityStamp/MagicFire/Trigger");
            _currentTrigger.SetActive(false);
            _currentTrigger.transform.SetParent(_service.root.transform);
            
            _nextTrigger = _assetPoolService.LoadGameObject("Quests/Quest/PersonalityStamp/MagicFire/Trigger");
            _nextTrigger.SetActive(false);
            _nextTrigger.transform.SetParent(_service.root.transform);

            _currentTrigger.GetComponent<MeshRenderer>().material.color = Color.white;
            _nextTrigger.GetComponent<MeshRenderer>().material.color = Color.red;

            _limitMin.transform.position = position;
            _limitMax.transform.position = position;

            // Scale is the diameter, so a ring of radius 10 gets scale 20 on x and z.
            _limitMin.transform.localScale = new Vector3(minDistance * 2, 1, minDistance * 2);
            _limitMax.transform.localScale = new Vector3(maxDistance * 2, 0.9f, maxDistance * 2);

            // Trigger markers are as wide as the gap between the rings, which is also the
            // checkpoint's sight radius.
            _currentTrigger.transform.localScale = new Vector3(maxDistance - minDistance, 1, maxDistance - minDistance);
            _nextTrigger.transform.localScale = new Vector3(maxDistance - minDistance, 1, maxDistance - minDistance);
        }

        /// <summary>
        /// Returns each loaded marker to the pool under the same path it was loaded with, then
        /// stops listening to ring changes.
        /// </summary>
        private void RemoveFeedback()
        {
            if (_limitMin != null)
            {
                _assetPoolService.DestroyAsset("Quests/Quest/PersonalityStamp/MagicFire/LimitMin", _limitMin);
            }

            if (_limitMax != null)
            {
                _assetPoolService.DestroyAsset("Quests/Quest/PersonalityStamp/MagicFire/LimitMax", _limitMax);
            }

            if (_currentTrigger != null)
            {
                _assetPoolService.DestroyAsset("Quests/Quest/PersonalityStamp/MagicFire/Trigger", _currentTrigger);
            }

            if (_nextTrigger != null)
            {
                _assetPoolService.DestroyAsset("Quests/Quest/PersonalityStamp/MagicFire/Trigger", _nextTrigger);
            }

            _circleChanged.Unbind(CircleChanged);
        }

        /// <summary>
        /// Advances on each sighting; with three points, sighting 1 moves to points[1], shows rings
        /// and triggers, hides the checkpoint marker and starts listening to rings. Sighting 2
        /// moves to points[2], the last index, so the red trigger hides and the marker shows again.
        /// Sighting 3 gives 3, which wraps to points[0]. Sighting 4 exceeds the count and ends the
        /// step with result 2.
        /// </summary>
        private void PlayerOnSightHandler(Avocadow.AI.Core.Msa.Agent playerAgent)
        {
            if (++_currentPoint <= points.Count)
            {
                // A value equal to points.Count means the route has come back to the start.
                var point = _currentPoint >= points.Count ? points[0] : points[_currentPoint];

                _agent.GetModule<BodyModule>().SetOrigin(point);
                _currentTrigger.transform.position = point;

                if (_currentPoint == points.Count - 1)
                {
                    _nextTrigger.SetActive(false);
                    _agent.actor.gameObject.SetActive(true);
                }
                else
                {
                    if (_currentPoint == 1)
                    {
                        _limitMin.SetActive(true);
                        _limitMax.SetActive(true);
                        _currentTrigger.SetActive(true);
                        _nextTrigger.SetActive(true);

                        _agent.actor.gameObject.SetActive(false);

                        _circleChanged.Bind(CircleChanged);
                    }

                    // The red trigger previews the point after the new one, wrapping to points[0]
                    // past the end.
                    _nextTrigger.transform.position = _currentPoint < (points.Count - 1) ? points[_currentPoint + 1] : points[0];
                }

                if (driveQuest)
                {
                    _quest.objective.ChangeDestination(_quest.objective.targetMap, point);
                }
            }
            else
            {
                // Result 2 is sent when all checkpoints are done; Clean follows so the agent and
                // markers are released.
                actionTerminate.Execute(new Tuple<int, int>(2, _nodeId));
                Clean(_quest);
            }
        }

        /// <summary>
        /// Ends the step on the first reported ring change: ring id 1 gives result 0, any other id
        /// result 1.
        /// </summary>
        private void CircleChanged(int circleId)
        {
            if (circleId == 1)
            {
                actionTerminate.Execute(new Tuple<int, int>(0, _nodeId));
            }
            else
            {
                actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
            }
        }

        private void BehaviourRemovedHandler(AbstractReactiveBehaviour behaviour)
        {
            if (behaviour is RangedReactiveBehaviour)
            {
                _reactiveModule = null;
            }
        }

        /// <summary>
        /// Runs once until the next Execute. It releases the checkpoint agent and marker, and
        /// removes the ranged behaviour if this node still listens to its module. Then it removes
        /// the markers and resets progress to 0.
        /// </summary>
        public override void Clean(QuestTool.Type.AbstractQuest quest)
        {
            if (!_cleaned)
            {
                if (_agent != null)
                {
                    if (_agent.actor != null)
                    {
                        _assetPoolService.DestroyAsset("Prefabs/Marker/VisualCheckpoint", _agent.actor.gameObject);
                    }

                    _playerModel.environment.RemoveAgent(_agent);
                }

                if (_reactiveModule != null && _reactiveModule.behaviourRemoved.HasCallback(BehaviourRemovedHandler))
                {
                    // The handler is unbound before the behaviour is removed, so removal here does
                    // not also run BehaviourRemovedHandler.
                    _reactiveModule.behaviourRemoved.Unbind(BehaviourRemovedHandler);

                    var behaviour = _reactiveModule.GetBehaviour<RangedReactiveBehaviour>();
                    if (behaviour != null)
                    {
                        _reactiveModule.RemoveBehaviour(behaviour);
                    }
                }

                RemoveFeedback();

                _cleaned = true;
                _currentPoint = 0;
            }
        }
    }
}
