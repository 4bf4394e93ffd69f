/*
 * Sends an agent along a named waypoint graph and reports its progress back into the scenario
 * graph. Execute restores the agent's locomotion, starts path following and binds two navigation
 * events. It then terminates output 0 at once, so the scenario goes on while the agent walks. Each
 * waypoint change writes that waypoint's position to slot 1, and reaching the destination
 * terminates output 2. The node id and navigation module are kept in fields so the later callbacks
 * and Clean can reach the right node and events.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.AI.Core.Msa.Steering;
using Avocadow.Collections;
using Avocadow.Context;
using Avocadow.Mathematics.Geometry;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Assets.Source.Service;
using Prisaro.Event;
using Prisaro.Model;
using UnityEngine;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class FollowPathScenarioNode : ScenarioNode
	{
		private int 					_agentId = -1;
		/// <summary>
		/// Kept from Execute because the event handlers receive no node id.
		/// </summary>
		private int						_nodeId;
		
		private string					_pathName = string.Empty;
		
		/// <summary>
		/// Set even when the agent has no locomotion module. In that case no handlers are bound and
		/// Clean finds nothing to unbind.
		/// </summary>
		private NavigationModule		_navigation;

		public FollowPathScenarioNode() : base()
		{
			loop = false;
			_scenarioType = ScenarioType.FOLLOW_PATH;
		}

		public bool loop
		{
			get;
			set;
		}

		public static Nodable Create()
		{
			FollowPathScenarioNode node = new FollowPathScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = NodableType.FOLLOW_PATH;
			return nodable;
		}

		public override void SetInt(int entryId, int value)
		{
			switch (entryId)
			{
				case 0:
					_agentId = value;
					break;
			}
		}

		public override void SetString(int entryId, string value)
		{
			switch (entryId)
			{
				case 1:
					_pathName = value;
					break;
			}
		}

		public override void Execute (ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			PlayerModel model = service.GetModel<PlayerModel>();
			Agent agent = model.environment.GetAgentById((uint)_agentId);
			_nodeId = nodeId;
			if (agent != null)
			{	
				LocomotionModule locomoModule = agent.GetModule<LocomotionModule>();
				NavigationModule navModule = agent.GetModule<NavigationModule>();
				_navigation = navModule;
				if (locomoModule != null && navModule != null)
				{
					locomoModule.Restore();
					navModule.FollowPath(model.environment.pathManager.GetWaypointsGraph(_pathName));
					navModule.WaypointChanged.Bind(WaypointChangedHandler);
					navModule.DestinationReached.Bind(DestinationReachedHandler);
				}
			}
			// Runs whether or not the agent and its modules were found, so the scenario does not
			// wait on this node.
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}
		
		private void WaypointChangedHandler(GraphNode<Vector3> node)
		{
			assignVector3Value.Execute(new Tuple<int, int, Vector3>(1, _nodeId, node.Content));
		}
		
		private void DestinationReachedHandler(NavigationModule navigation)
		{
			// Only the destination handler is unbound here. The waypoint handler stays bound until
			// Clean.
			navigation.DestinationReached.Unbind(DestinationReachedHandler);
			
			actionTerminate.Execute(new Tuple<int, int>(2, _nodeId));
		}

		public override void Clean(AbstractQuest quest)
		{
			if (_navigation != null)
			{
				if (_navigation.DestinationReached.HasCallback(DestinationReachedHandler))
				{
					_navigation.DestinationReached.Unbind(DestinationReachedHandler);
				}
				
				if (_navigation.WaypointChanged.HasCallback(WaypointChangedHandler))
				{
					_navigation.WaypointChanged.Unbind(WaypointChangedHandler);
				}
			}
		}
	}
}
