namespace Avocadow.Collections
{
	/// <summary>
	/// A graph of contents (a quest's scenario: its nodes).
	/// </summary>
	public class Graph<T>
	{
	}
}
