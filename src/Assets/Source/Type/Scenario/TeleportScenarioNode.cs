/*
 * Moves the player to a pose and then finishes at once. Execute uses the configured position and
 * rotation, or, when teleportOnAgent is set with an agent id, a point a set distance along that
 * agent's facing. It dispatches a teleport event and a camera reset, then fires output 0.
 */
using Avocadow.NodalEditor;
using Avocadow.Type;
using Ownion;
using Ownion.Event;
using Ownion.Type;
using Ownion.Logic.Type;
using QuestTool.Scenario;
using QuestTool.Type;
using UnityEngine;
using Prisaro.Event;
using Assets.Source.Service;
using Avocadow.AI.Core.Msa;
using Prisaro.Model;

/**
 * @namespace Assets.Source.Type.Scenario 
 **/
namespace Assets.Source.Type.Scenario
{
    public class TeleportScenarioNode : ScenarioNode
	{
        private int _agentId = -1;

        private Vector3 _position = new Vector3();
        private Quaternion _rotation = new Quaternion();

        public bool fitTerrain
        {
            get;
            set;
        }

        public bool teleportOnAgent
        {
            get;
            set;
        }

        public bool behind
        {
            get;
            set;
        }

        public float distance
        {
            get;
            set;
        }

        public Vector3 position
        {
            get { return _position; }
            set { _position = value; }
        }

        public Quaternion rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public TeleportScenarioNode()
		{
			_scenarioType = ScenarioType.TELEPORT;

		    rotation = Quaternion.identity;
		    position = Vector3.zero;
		    fitTerrain = false;
		    behind = false;
		    teleportOnAgent = false;
        }

        /// <summary>
        /// Entry 1 supplies the fixed target position.
        /// </summary>
        public override void SetVector3( int entryId, Vector3 value )
        {
            if( entryId == 1 )
            {
                position = value;
            }
        }

        /// <summary>
        /// Entry 2 supplies the agent to teleport relative to; -1 means none.
        /// </summary>
        public override void SetInt( int entryId, int value )
        {
            if( entryId == 2 )
            {
                _agentId = value;
            }
        }

        public static Nodable Create()
        {
            TeleportScenarioNode instance = new TeleportScenarioNode();
            Nodable node = new Nodable();
            node.decorated = instance;
            instance.type = 6;
            return node;
        }
        
        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            // Both an agent id and teleportOnAgent are required, and a missing agent or actor
            // leaves the configured pose unchanged.
            if( _agentId != -1 && teleportOnAgent == true )
            {
                PlayerModel playerModel = service.GetModel<PlayerModel>();
                Agent agent = playerModel.environment.GetAgentById( (uint)_agentId );

                if( agent != null && agent.actor != null )
                {
                    // For example, an actor at (10,0,0) facing (0,0,1) with distance 3 gives
                    // (10,0,3), or (10,0,-3) when behind is true; the rotation is copied from the
                    // actor.
                    _position = agent.actor.position + agent.actor.direction * distance * (behind == true ? -1.0f : 1.0f);
					_rotation = agent.actor.orientation;
                }
            }
            service.Dispatcher.Dispatch( new TeleportEvent( TeleportEvent.TELEPORT_TO_POSITION, _position, _rotation, false ) );
            service.Dispatcher.Dispatch( new MVCEvent( CameraEvent.RESET ) );

            // The node has no waiting state: it ends on output 0 as soon as both events are
            // dispatched.
            actionTerminate.Execute( new Avocadow.Type.Tuple<int, int>( 0, nodeId ) );
        }
    }
}
