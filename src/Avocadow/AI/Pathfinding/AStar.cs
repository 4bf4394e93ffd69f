using System.Collections.Generic;
using Avocadow.Collections;

namespace Avocadow.AI.Pathfinding
{
	public class AStar<T>
	{
		public static Stack<GraphNode<T>> GetPath(GraphNode<T> start, GraphNode<T> goal)
		{
			if (start == null || goal == null)
			{
				return null;
			}
			Dictionary<GraphNode<T>, float> costs = new Dictionary<GraphNode<T>, float>();
			Dictionary<GraphNode<T>, GraphNode<T>> previous = new Dictionary<GraphNode<T>, GraphNode<T>>();
			List<GraphNode<T>> open = new List<GraphNode<T>>();
			costs[start] = 0f;
			open.Add(start);
			while (open.Count > 0)
			{
				GraphNode<T> current = open[0];
				foreach (GraphNode<T> node in open)
				{
					if (costs[node] < costs[current])
					{
						current = node;
					}
				}
				if (current == goal)
				{
					Stack<GraphNode<T>> path = new Stack<GraphNode<T>>();
					for (GraphNode<T> step = goal; step != start; step = previous[step])
					{
						path.Push(step);
					}
					return path;
				}
				open.Remove(current);
				foreach (GraphEdge<T> edge in current.Edges)
				{
					float cost = costs[current] + edge.cost;
					float known;
					if (!costs.TryGetValue(edge.endNode, out known) || cost < known)
					{
						costs[edge.endNode] = cost;
						previous[edge.endNode] = current;
						if (!open.Contains(edge.endNode))
						{
							open.Add(edge.endNode);
						}
					}
				}
			}
			return null;
		}
	}
}
