namespace Avocadow.Collections
{
	public class Graph<T>
	{
	}
}
