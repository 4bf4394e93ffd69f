/*
 * Completes a quest step when a watched agent enters a zone. Execute creates an invisible watcher
 * agent at position, with a vision sphere of radius and fieldOfView, and binds its sight callback
 * to the agent id from entry 0. When that agent is sighted, output 0 fires, and with triggerOnce
 * the watcher is removed. Execute can also move the quest destination, add a quest cap, and put a
 * marker asset on the map. The marker and cap are released when the watcher raises its removed
 * signal, and Clean detaches the watcher.
 */
using Avocadow.Type;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Enum;
using Avocadow.NodalEditor;
using Ownion;
using Ownion.Event;
using Ownion.Type;
using Ownion.Logic.Type;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;
using Prisaro.Event;
using Prisaro.Model;
using Assets.Source.Service;
using Assets.Source.View.Map;

/**
 * @namespace Assets.Source.Type.Scenario 
 **/
namespace Assets.Source.Type.Scenario
{
    public class TriggerScenarioNode : ScenarioNode
	{
        private Agent _agentToWatch;
        private Agent _watcher;
        private int _agentIdToWatch = -1;
        private int _nodeId = -1;
        /// <summary>
        /// -1 means no cap was added; it is used to avoid adding a second cap and to decide whether
        /// RemoveCaps is needed.
        /// </summary>
        private int _capId = -1;
        /// <summary>
        /// -1 means no map marker is active.
        /// </summary>
        private int _markerId = -1;
        private GameObject _markerInstance;
        private AbstractQuest _quest;
        private ScenarioService _service;
        private AssetPoolService _assetPoolService;

        public Vector3 position
        {
            get;
            set;
        }

        public float radius
        {
            get;
            set;
        }

        public bool driveQuest
        {
            get;
            set;
        }

        public bool triggerOnce
        {
            get;
            set;
        }

        public Quaternion rotation
        {
            get;
            set;
        }

        public float fieldOfView
        {
            get;
            set;
        }

        public string marker
        {
            get;
            set;
        }

        public TriggerScenarioNode()
		{
		    // Defaults: a 360-degree field of view watches every direction, and the node fires
		    // only once.
		    this.driveQuest = true;
		    this.rotation = new Quaternion();
		    this.fieldOfView = 360.0f;
		    this.triggerOnce = true;
		    this.position = new Vector3();
		    this.radius = 4.0f;
			_scenarioType = ScenarioType.TRIGGER;
		}

        public static Nodable Create()
        {
            TriggerScenarioNode instance = new TriggerScenarioNode();
            Nodable node = new Nodable();
            node.decorated = instance;
            instance.type = 16;
            return node;
        }

        public override void SetVector3( int entryId, Vector3 value )
        {
            if( entryId == 1 )
            {
                position = value;
            }
        }

        public override void SetInt( int entryId, int value )
        {
            if( entryId == 0 )
            {
                _agentIdToWatch = value;
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            PlayerModel playerModel = service.GetModel<PlayerModel>();
            if (driveQuest == true)
            {
                quest.objective.ChangeDestination( quest.objective.targetMap, position );
                // A cap is added only when bit 16 of the objective mask is set.
                if( (quest.objective.mask & 16) != 0 )
                {
                    // The cap radius shrinks as the trigger grows; for example, radius 4 gives 150
                    // - 2 = 148.
                    _capId = quest.objective.AddCaps( position, 150.0f - radius / 2 );
                }
            }
            _assetPoolService = service.GetService<AssetPoolService>();
            _agentToWatch = playerModel.environment.GetAgentById( (uint)_agentIdToWatch );
            _nodeId = nodeId;
            _watcher = new Agent();

            Avocadow.Type.Body body = new Avocadow.Type.Body();
            Avocadow.Type.Vision vision = new Avocadow.Type.Vision();
            Avocadow.Type.Activation activation = new Avocadow.Type.Activation();

            body.boundingSphereRadius = 1.0f;

            vision.visionFieldOfView = fieldOfView;
            vision.visionSphereRadius = radius;
            vision.visionType = UpdateMethod.FRAME;

            // The activation frustum spans the trigger's diameter; for example, radius 4 gives 8.
            activation.frustumSize = radius * 2;

            _watcher.AddModule<BodyModule>( new BodyModule( position, rotation, body ) );
            _watcher.AddModule<VisionModule>( new VisionModule( vision ) );
            _watcher.AddModule<ActivationModule>( new ActivationModule( activation ) );

            playerModel.environment.AddAgent( _watcher );
            // The marker and cap are released from the removed handler, so they last as long as
            // the watcher stays in the environment.
            _watcher.removed.Bind( AgentRemovedHandler );
            _watcher.GetModule<VisionModule>().BindOnSight( _agentToWatch.id, AgentOnSightHandler );

            // A null or empty marker key skips the map marker entirely.
            if( marker != null && marker != string.Empty )
			{
                _markerId = MarkerIdProvider.GetNextMarkerId();
				_markerInstance = _assetPoolService.LoadGameObject( marker );
                // The loaded asset needs a RectTransform, and it is sized radius by radius.
                _markerInstance.GetComponent<RectTransform>().sizeDelta = new Vector2( radius, radius );

				// The marker event is dispatched only when the provider returned a usable id.
				if( _markerId != -1 )
				{
					service.Dispatcher.Dispatch( new MapEvent( MapEvent.CREATE_MARKER, _markerId, quest, IconViewEnum.QUEST_ASSISTANCE, _markerInstance, position ) );

					// Adds a cap only if the driveQuest branch has not already added one, so the
					// quest holds at most one cap for this node.
					if( (quest.objective.mask & 16) != 0 && _capId == -1)
					{
						_capId = quest.objective.AddCaps( position, 150.0f - radius / 2 );
					}
				}
			}
            _quest = quest;
            _service = service;
        }

        private void AgentOnSightHandler( Agent agent )
        {
            // In once mode the watcher is unbound and removed before terminating, so a later
            // sighting cannot fire the output again.
            if( triggerOnce == true )
            {
                _watcher.GetModule<VisionModule>().UnbindOnSight( _agentToWatch.id, AgentOnSightHandler );
                if ( _watcher.environment != null)
                {
                    _watcher.environment.RemoveAgent( _watcher );
                }
                // A null watcher also tells Clean that there is nothing left to detach.
                _watcher = null;
            }
            actionTerminate.Execute( new Avocadow.Type.Tuple<int, int>( 0, _nodeId ) );
        }

        /// <summary>
        /// Each resource is released at most once, because its id is reset to -1 right after
        /// removal.
        /// </summary>
        private void AgentRemovedHandler( Agent removedAgent )
        {
            if( _markerId != -1 )
            {
                _service.Dispatcher.Dispatch( new MapEvent( MapEvent.REMOVE_MARKER, _markerId, true ) );
                _assetPoolService.DestroyAsset( marker, _markerInstance );
                _markerId = -1;
            }
            if( _capId != -1)
            {
                _quest.objective.RemoveCaps( _capId );
                _capId = -1;
            }
        }

        public override void Clean(AbstractQuest quest)
		{
            // Returns early when Execute never ran or a once-only trigger already removed its
            // watcher.
            if( _watcher == null )
            {
                return;
            }
            // The unbind is conditional because the callback may already have been removed.
            if( _watcher.GetModule<VisionModule>().HasOnSight( _agentToWatch.id, AgentOnSightHandler ) == true )
            {
                _watcher.GetModule<VisionModule>().UnbindOnSight( _agentToWatch.id, AgentOnSightHandler );
            }
            if ( _watcher.environment != null)
            {
                _watcher.environment.RemoveAgent( _watcher );
            }
            _capId = -1;
            _quest = null;
            _watcher = null;
		}
	}
}
