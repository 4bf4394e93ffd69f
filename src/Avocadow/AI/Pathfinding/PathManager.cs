using System.Collections.Generic;
using Avocadow.Collections;
using UnityEngine;

namespace Avocadow.AI.Pathfinding
{
	public class PathManager
	{
		private Dictionary<string, Graph<Vector3>> _waypointsGraphs = new Dictionary<string, Graph<Vector3>>();
		private List<string> _pathKeys = new List<string>();

		public List<string> pathKeys
		{
			get { return _pathKeys; }
		}

		public void AddWaypointsGraph(string name, Graph<Vector3> graph)
		{
			if (!_waypointsGraphs.ContainsKey(name))
			{
				_pathKeys.Add(name);
			}
			_waypointsGraphs[name] = graph;
		}

		public void RemoveWaypointsGraph(string name)
		{
			_waypointsGraphs.Remove(name);
			_pathKeys.Remove(name);
		}

		public Graph<Vector3> GetWaypointsGraph(string name)
		{
			Graph<Vector3> graph;
			_waypointsGraphs.TryGetValue(name, out graph);
			return graph;
		}
	}
}
