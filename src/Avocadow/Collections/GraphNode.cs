using System.Collections.Generic;

namespace Avocadow.Collections
{
	public class GraphNode<T>
	{
		private T _content;
		private List<GraphEdge<T>> _edges = new List<GraphEdge<T>>();

		public GraphNode(T content)
		{
			_content = content;
		}

		public T Content
		{
			get { return _content; }
		}

		public List<GraphEdge<T>> Edges
		{
			get { return _edges; }
		}

		public GraphEdge<T> GetEdgeTo(GraphNode<T> node)
		{
			return _edges.Find(edge => edge.endNode == node);
		}
	}
}
