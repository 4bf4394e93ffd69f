using Avocadow.Collections;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class NavigationModule : AbstractModule
	{
		private GraphNode<Vector3> _waypoint;
		private Signal<GraphNode<Vector3>> _waypointChanged = new Signal<GraphNode<Vector3>>();
		private Signal<NavigationModule> _destinationReached = new Signal<NavigationModule>();

		public Signal<GraphNode<Vector3>> WaypointChanged
		{
			get { return _waypointChanged; }
		}

		public Signal<NavigationModule> DestinationReached
		{
			get { return _destinationReached; }
		}

		public void FollowPath(Graph<Vector3> path)
		{
			_waypoint = path != null && path.Nodes.Count > 0 ? path.Nodes[0] : null;
			if (_waypoint != null)
			{
				GoTo(_waypoint);
			}
		}

		public override void Update(Environment environment, float deltaTime)
		{
			LocomotionModule locomotion = Owner.GetModule<LocomotionModule>();
			if (_waypoint == null || locomotion == null || locomotion.moving)
			{
				return;
			}
			if (_waypoint.Edges.Count == 0)
			{
				_waypoint = null;
				_destinationReached.Execute(this);
				return;
			}
			_waypoint = _waypoint.Edges[0].endNode;
			GoTo(_waypoint);
		}

		private void GoTo(GraphNode<Vector3> waypoint)
		{
			LocomotionModule locomotion = Owner.GetModule<LocomotionModule>();
			if (locomotion != null)
			{
				locomotion.MoveTo(waypoint.Content);
			}
			_waypointChanged.Execute(waypoint);
		}
	}
}
