/*
 * Turns a quest step into "photograph this agent". Execute finds the target agent, gives it a
 * VisibilityModule if it lacks one, caches the visibility camera, and subscribes to screenshot and
 * application-state notifications. When the application enters PHOTO_CAMERA,
 * ApplicationStateChangeHandler builds a camera agent whose body follows the camera every update
 * and whose vision reports the target coming into and out of sight, tinting the node green or red.
 * A screenshot taken while the target is visible fires output 1 and then runs Clean, which
 * reverses every subscription and addition that Execute and the handler made.
 */
using Avocadow;
using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Enum;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using NodalEditorPlugin;
using Ownion;
using Ownion.Type;
using Ownion.Logic.Type;
using QuestTool.Scenario;
using QuestTool.Type;
using UIManager;
using UnityEngine;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.Service;

/**
 * @namespace Assets.Source.Type.Scenario 
 **/
namespace Assets.Source.Type.Scenario
{
    public class TakePictureScenarioNode : ScenarioNode
	{
        private Agent _agent;
        private VisibilityModule _visibilityModule;
        /// <summary>
        /// True only when Execute attached the VisibilityModule itself, so Clean removes a module
        /// only if this node added it.
        /// </summary>
        private bool _addVisibilityModule;
        private Camera _visibilityCamera;
        private AbstractQuest _quest;
        private ScenarioService _service;
        private UpdateService _updateService;
        /// <summary>
        /// Non-null only while a photo-camera session is set up; both ApplicationStateChangeHandler
        /// and Clean use it to decide whether there is anything to tear down.
        /// </summary>
        private Agent _cameraAgent;
        /// <summary>
        /// Stays -1 unless entry 0 supplies an id; in that case Execute falls back to actorKey.
        /// </summary>
        private int _agentId = -1;
        private int _nodeId = -1;
        private BodyModule _cameraAgentBodyModule;

        private PlayerModel _playerModel;
        private ApplicationModel _applicationModel;

        /// <summary>
        /// Looked up in the service's keyToAgent map, and used only when no agent id was set.
        /// </summary>
        public string actorKey 
        {
            get;
            set;
        }

        /// <summary>
        /// When true, Execute moves the quest destination to the target actor's position.
        /// </summary>
        public bool driveQuest
        {
            get;
            set;
        }
        
        /// <summary>
        /// Applied only to the Contact of a VisibilityModule this node creates; an existing module
        /// keeps its own settings.
        /// </summary>
        public Vector3 scale
        {
            get;
            set;
        }
        
        public TakePictureScenarioNode()
		{
			_scenarioType = ScenarioType.TAKE_PICTURE;
		}
        
        public static Nodable Create()
        {
            TakePictureScenarioNode instance = new TakePictureScenarioNode();
            Nodable node = new Nodable();
            node.decorated = instance;
            instance.type = 63;
            return node;
        }

        public override void SetInt( int entryId, int value )
        {
            // Entry 0 carries the target agent id, which takes precedence over actorKey.
            if( entryId == 0 )
            {
                _agentId = value;
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            _service = service;
            _nodeId = nodeId;
            _quest = quest;

            _playerModel = service.GetModel<PlayerModel>();
            _applicationModel = service.GetModel<ApplicationModel>();

            // These subscriptions remain active after Execute returns and are released in Clean.
            ScreenshotManager.OnScreenshotTaken += ScreenshotTakenHandler;
            _applicationModel.applicationStateChanged.Bind( ApplicationStateChangeHandler );

            if( _agentId != -1 )
            {
                _agent = _playerModel.environment.GetAgentById( (uint)_agentId );
            }
            else
            if( !string.IsNullOrEmpty( actorKey ) && _service.keyToAgent.ContainsKey( actorKey ) == true )
            {
                _agent = _service.keyToAgent[actorKey];
            }
            // If no agent is resolved, no module is added and the photo-camera handler never
            // builds a camera agent, because it requires _agent.
            if( _agent != null )
            {
                _visibilityModule = _agent.GetModule<VisibilityModule>();
                
                if( driveQuest == true && _agent.actor != null )
                {
                    quest.objective.ChangeDestination( quest.objective.targetMap, _agent.actor.position );
                }

                if( _visibilityModule == null )
                {
                    Avocadow.Type.Contact contact = new Avocadow.Type.Contact();
                    contact.scale = scale;
                    _visibilityModule = new VisibilityModule( contact );
                    _agent.AddModule<VisibilityModule>( _visibilityModule );
                    _addVisibilityModule = true;
                }
            }
            // The camera is fetched once and then reused on later executions.
            if( _visibilityCamera == null )
            {
                CameraModel cameraModel = service.GetModel<CameraModel>();
                _visibilityCamera = cameraModel.GetCamera( UniqueCameraId.VISIBILITY );
            }
            
            // Passes in the current state so that a node started while already in PHOTO_CAMERA
            // builds its camera agent immediately.
            ApplicationStateChangeHandler( _applicationModel.applicationState );
        }

        private void ApplicationStateChangeHandler( ApplicationState state )
        {
            // A camera agent is built only when none exists; any other notification while one
            // exists, including a repeated PHOTO_CAMERA, detaches it.
            if( state == ApplicationState.PHOTO_CAMERA && _cameraAgent == null && _agent != null && _visibilityModule != null )
            {
                _cameraAgent = new Avocadow.AI.Core.Msa.Agent();
                _updateService = _service.GetService<UpdateService>();

                Vision vision = new Vision();
                Engine engine = new Engine();

                engine.forceMapActorTransform = true;
                // The sight range matches the camera's far clip plane, so the vision range is as
                // deep as the camera's view.
                vision.visionSphereRadius = _visibilityCamera.farClipPlane;
                vision.visionFieldOfView = 48.0f;
                vision.visionType = UpdateMethod.FRAME;
                BodyModule cameraAgentBodyModule = new BodyModule( _visibilityCamera.transform.position, _visibilityCamera.transform.rotation, new Body() );
                
                VisionModule cameraVisionModule = new VisionModule( vision );
                // The sight callbacks are bound only for the target agent's id, so other agents do
                // not change the node color.
                cameraVisionModule.BindOnSight( _agent.id, CameraOnSightHandler );
                cameraVisionModule.BindOffSight( _agent.id, CameraOffSightHandler );

                _cameraAgent.AddModule<BodyModule>( cameraAgentBodyModule );
                _cameraAgent.AddModule<VisionModule>( cameraVisionModule );

                _cameraAgent.actor = new Avocadow.AI.Core.Actor( _visibilityCamera.gameObject, engine );
                _cameraAgentBodyModule = cameraAgentBodyModule;

                _playerModel.environment.AddAgent( _cameraAgent );
                // UpdatePosition runs on every update from now on, keeping the camera agent's body
                // on the real camera.
                _updateService.updated.Bind( UpdatePosition );

                // Sets the starting color from a direct visibility check instead of waiting for a
                // sight change.
                if( _visibilityModule.IsVisible( _visibilityCamera ) )
                {
                    CameraOnSightHandler( _agent );
                }
                else
                {
                    CameraOffSightHandler( _agent );
                }
            }
            else
            if( _cameraAgent != null )
            {
                _updateService.updated.Unbind( UpdatePosition );
                _playerModel.environment.RemoveAgent( _cameraAgent );
                _cameraAgent = null;
            }
        }

        private void UpdatePosition( float deltaTime )
        {
            _cameraAgentBodyModule.SetOrigin( _visibilityCamera.transform.position, _visibilityCamera.transform.rotation );
        }

        private void ScreenshotTakenHandler( Texture2D texture2D )
        {
            // Screenshots taken while the target is not visible are ignored, and the node keeps
            // waiting.
            if( _visibilityModule.IsVisible( _visibilityCamera ) )
            {
                actionTerminate.Execute( new Avocadow.Type.Tuple<int, int>( 1, _nodeId ) );
                // Cleaning right after terminating unsubscribes this handler, so later screenshots
                // cannot fire the output again.
                Clean( _quest );
            }
        }

        private void CameraOnSightHandler( Agent agent )
        {
			assignColorValue.Execute( new Avocadow.Type.Tuple<int, int, Color>( 0, _nodeId, Color.green ) );
		}

		private void CameraOffSightHandler( Agent agent )
        {
			assignColorValue.Execute( new Avocadow.Type.Tuple<int, int, Color>( 2, _nodeId, Color.red ) );
		}

		public override void Clean(AbstractQuest quest)
		{
            // The module is removed only if this node added it, leaving a module the agent already
            // had in place.
            if( _agent != null && _addVisibilityModule == true )
            {
                if( _agent.GetModule<VisibilityModule>() != null)
                {
                    _agent.RemoveModule<VisibilityModule>();
                }
            }
            if( _applicationModel != null && _applicationModel.applicationStateChanged.HasCallback( ApplicationStateChangeHandler ) == true )
            {
                _applicationModel.applicationStateChanged.Unbind( ApplicationStateChangeHandler  );
            }
            // Both checks are needed because UpdatePosition is bound only while a camera agent
            // exists.
            if( _updateService != null && _cameraAgent != null )
            {
                if( _updateService.updated.HasCallback( UpdatePosition ) == true )
                {
                    _updateService.updated.Unbind( UpdatePosition );
                }
            }
            _updateService = null;

            if( _cameraAgent != null)
            {
                _playerModel.environment.RemoveAgent( _cameraAgent );
                _cameraAgent = null;
            }
            // Resets unique image 2 to white, whatever the last sight color was.
            UniqueImageManager.instance.ChangeColorUniqueImage( 2, Color.white );
            ScreenshotManager.OnScreenshotTaken -= ScreenshotTakenHandler;
        }
	}
}
