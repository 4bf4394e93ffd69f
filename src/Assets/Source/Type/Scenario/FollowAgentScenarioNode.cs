/*
 * Makes one agent follow another: it copies the followed agent's locomotion tuning onto the
 * follower and attaches a shared follow behaviour tree to the follower's behaviour module. Execute
 * saves the follower engine's values in fields before overwriting them. It then seeds the tree
 * with the followed agent, the offset and three squared distance thresholds, and terminates output
 * 0 at once. The saved values are written back only when the behaviour module reports that this
 * same tree was removed, and Clean removes it. The handler then unbinds itself and drops the
 * engine reference, so a later removal restores nothing.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Steering;
using Avocadow.Collections;
using Avocadow.Context;
using Avocadow.Mathematics.Geometry;
using Avocadow.NodalEditor;
using Avocadow.Pool.Simple;
using Avocadow.Type;
using Assets.Source.Service;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;
using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class FollowAgentScenarioNode : ScenarioNode
	{
		/// <summary>
		/// Agent ids set through SetInt entries 0 and 1. They default to -1 and are cast to uint
		/// for the lookup in Execute.
		/// </summary>
		private int 			_followerId = -1;
		private int 			_followedId = -1;
		
		private BehaviourModule _behaviourModule;
		
		/// <summary>
		/// Engine whose tuning was overwritten. It is set in Execute and cleared by
		/// BehaviourTreeRemovedHandler once the saved values are restored.
		/// </summary>
		private Engine			_followerEngine;
		/// <summary>
		/// The follower engine's values from before Execute changed them, written back by
		/// BehaviourTreeRemovedHandler.
		/// </summary>
		private float			_accelerationFactor = 1f;
		private float			_deccelerationFactor = 1f;
		private float			_stopFactor = 1f;
		private float			_angularSpeed = 1f;
		private float			_maxSpeed = 1f;
		private float			_acceleration = 1f;

		public FollowAgentScenarioNode() : base()
		{
			optimalDistance = 0f;
			offset = Vector3.zero;
			_scenarioType = ScenarioType.FOLLOW_AGENT;
		}

		public float optimalDistance
		{
			get;
			set;
		}

		public Vector3 offset
		{
			get;
			set;
		}

		public static Nodable Create()
		{
			FollowAgentScenarioNode node = new FollowAgentScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.FOLLOW_AGENT;
			return nodable;
		}
		
		public override void SetInt(int entryId, int value)
		{
			switch (entryId)
			{
				case 0:
					_followerId = value;
					break;
				
				case 1:
					_followedId = value;
					break;
			}
		}
		
		public override void SetVector3(int entryId, Vector3 value)
		{
			switch (entryId)
			{
				case 3:
					offset = value;
					break;
			}
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel model = service.GetModel<PlayerModel>();
			Agent follower = model.environment.GetAgentById((uint)_followerId);
			Agent followed = model.environment.GetAgentById((uint)_followedId);
			
			LocomotionModule followerLocomotionModule = follower.GetModule<LocomotionModule>();
			LocomotionModule followedLocomotionModule = followed.GetModule<LocomotionModule>();
			
			// The snapshot is taken before the overwrite below. In the reverse order it would
			// capture the followed agent's values, and the restore would undo nothing.
			_accelerationFactor = followerLocomotionModule.engine.accelerationFactor;
			_deccelerationFactor = followerLocomotionModule.engine.deccelerationFactor;
			_stopFactor = followerLocomotionModule.engine.stopFactor;
			_angularSpeed = followerLocomotionModule.engine.angularSpeed;
			_maxSpeed = followerLocomotionModule.engine.maxSpeed;
			_acceleration = followerLocomotionModule.engine.acceleration;
			
			followerLocomotionModule.engine.accelerationFactor = followedLocomotionModule.engine.accelerationFactor;
			followerLocomotionModule.engine.deccelerationFactor = followedLocomotionModule.engine.deccelerationFactor;
			followerLocomotionModule.engine.stopFactor = followedLocomotionModule.engine.stopFactor;
			followerLocomotionModule.engine.maxSpeed = followedLocomotionModule.engine.maxSpeed;
			followerLocomotionModule.engine.acceleration = followedLocomotionModule.engine.acceleration;
			if (follower != null) 
			{
				_behaviourModule = follower.GetModule<BehaviourModule>();
				_followerEngine = followerLocomotionModule.engine;
			}
			if (_behaviourModule == null)
			{
				// A follower with no behaviour module gets a new empty one, so the tree has a
				// module to run in.
				_behaviourModule = new BehaviourModule(new BehaviourTree[0]);
				follower.AddModule(_behaviourModule);
			}
			
			// The tree is fetched by key from the shared provider. Clean and the removal handler
			// fetch it by the same key and compare it with ==.
			BehaviourTree tree = Provider<BehaviourTree>.instance.Get("smartFollowBehaviour");
			tree.root.InitializeData("A1", followed, follower);
			tree.root.InitializeData("FOLLOW_OFFSET", offset, follower);
			// Example: optimalDistance 10 gives 100 here, (10*0.5)^2 = 25 for the outer key and
			// (10*0.1)^2 = 1 for the inner key.
			tree.root.InitializeData("SQR_MAX_DISTANCE", optimalDistance * optimalDistance, follower);
			tree.root.InitializeData("SQR_OUTTER_DISTANCE", Mathf.Pow(optimalDistance * 0.5f, 2), follower);
			tree.root.InitializeData("SQR_INNER_DISTANCE", Mathf.Pow(optimalDistance * 0.1f, 2), follower);
			
			_behaviourModule.AddBehaviourTree(tree);
			// The handler is bound after the tree is added, so only later removals reach it.
			_behaviourModule.behaviourRemoved.Bind(BehaviourTreeRemovedHandler);
			// The node completes right away, and the following continues inside the behaviour
			// tree.
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
		
		public override void Clean(AbstractQuest quest)
		{
			if (_behaviourModule != null)
			{
				// If this removal raises behaviourRemoved, the handler restores the engine and
				// unbinds itself. That is why the next step checks HasCallback before unbinding.
				_behaviourModule.RemoveBehaviourTree(Provider<BehaviourTree>.instance.Get("smartFollowBehaviour"));
			}
			
			if (_behaviourModule != null && _behaviourModule.behaviourRemoved.HasCallback(BehaviourTreeRemovedHandler))
			{
				_behaviourModule.behaviourRemoved.Unbind(BehaviourTreeRemovedHandler);
			}
		}

		public void BehaviourTreeRemovedHandler(BehaviourTree tree)
		{
			// Removals of other trees are ignored. The null engine check stops a second restore
			// once the snapshot has been applied.
			if (tree == Provider<BehaviourTree>.instance.Get("smartFollowBehaviour") && _followerEngine != null)
			{
				_followerEngine.angularSpeed = _angularSpeed;
				_followerEngine.accelerationFactor = _accelerationFactor;
				_followerEngine.deccelerationFactor = _deccelerationFactor;
				_followerEngine.stopFactor = _stopFactor;
				_followerEngine.maxSpeed = _maxSpeed;
				_followerEngine.acceleration = _acceleration;
				_followerEngine = null;
				
				if (_behaviourModule != null)
				{
					_behaviourModule.behaviourRemoved.Unbind(BehaviourTreeRemovedHandler);
				}
			}
		}
	}
}
