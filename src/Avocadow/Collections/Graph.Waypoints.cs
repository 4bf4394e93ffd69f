using System.Collections.Generic;

namespace Avocadow.Collections
{
	public partial class Graph<T>
	{
		private Dictionary<string, GraphNode<T>> _taggedNodes = new Dictionary<string, GraphNode<T>>();

		public void FillFromList(List<T> contents, bool loop = false)
		{
			GraphNode<T> previous = null;
			foreach (T content in contents)
			{
				GraphNode<T> node = new GraphNode<T>(content);
				AddNode(node);
				if (previous != null)
				{
					BindNodes(previous, node, 1f, null);
				}
				previous = node;
			}
			if (loop && _nodes.Count > 1)
			{
				BindNodes(previous, _nodes[0], 1f, null);
			}
		}

		public void TagNode(GraphNode<T> node, string tag)
		{
			_taggedNodes[tag] = node;
		}
	}
}
