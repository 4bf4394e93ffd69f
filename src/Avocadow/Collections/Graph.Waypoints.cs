using System.Collections.Generic;

namespace Avocadow.Collections
{
	public partial class Graph<T>
	{
		private Dictionary<string, GraphNode<T>> _taggedNodes = new Dictionary<string, GraphNode<T>>();

		public void FillFromList(List<T> contents, bool loop = false)
		{
			GraphNode<T> previous = null;
			GraphNode<T> first = null;
			foreach (T content in contents)
			{
				GraphNode<T> node = new GraphNode<T>(content);
				AddNode(node);
				if (first == null) first = node;
				if (previous != null)
				{
					BindNodes(previous, node, 1f, null);
				}
				previous = node;
			}
			if (loop && first != previous)
			{
				BindNodes(previous, first, 1f, null);
			}
		}

		public void TagNode(GraphNode<T> node, string tag)
		{
			_taggedNodes[tag] = node;
		}
	}
}
