namespace Avocadow.Collections
{
	public class GraphEdge<T>
	{
		private GraphNode<T> _startNode;
		private GraphNode<T> _endNode;
		private float _cost;
		private object _content;

		public GraphEdge(GraphNode<T> startNode, GraphNode<T> endNode, float cost, object content)
		{
			_startNode = startNode;
			_endNode = endNode;
			_cost = cost;
			_content = content;
		}

		public GraphNode<T> startNode
		{
			get { return _startNode; }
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
