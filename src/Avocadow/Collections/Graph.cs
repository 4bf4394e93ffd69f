using System;
using System.Collections.Generic;

namespace Avocadow.Collections
{
	public partial class Graph<T>
	{
		private bool _directed;
		private List<GraphNode<T>> _nodes = new List<GraphNode<T>>();

		public Graph(bool directed)
		{
			_directed = directed;
		}

		public List<GraphNode<T>> Nodes
		{
			get { return _nodes; }
		}

		public void AddNode(GraphNode<T> node)
		{
			_nodes.Add(node);
		}

		public void BindNodes(GraphNode<T> startNode, GraphNode<T> endNode, float cost, object content)
		{
			startNode.Edges.Add(new GraphEdge<T>(endNode, cost, content));
			if (!_directed)
			{
				endNode.Edges.Add(new GraphEdge<T>(startNode, cost, content));
			}
		}

		public GraphNode<T> SearchNode(Predicate<GraphNode<T>> match)
		{
			return _nodes.Find(match);
		}
	}
}
