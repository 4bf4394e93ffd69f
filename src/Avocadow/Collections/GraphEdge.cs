namespace Avocadow.Collections
{
	public class GraphEdge<T>
	{
		private GraphNode<T> _endNode;
		private float _cost;
		private object _content;

		public GraphEdge(GraphNode<T> endNode, float cost, object content)
		{
			_endNode = endNode;
			_cost = cost;
			_content = content;
		}

		public GraphNode<T> endNode
		{
			get { return _endNode; }
		}

		public float cost
		{
			get { return _cost; }
		}

		public object content
		{
			get { return _content; }
		}
	}
}
