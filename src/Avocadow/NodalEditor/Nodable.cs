namespace Avocadow.NodalEditor
{
	/// <summary>
	/// A node of a nodal graph (a step of a scenario).
	/// </summary>
	public abstract class Nodable
	{
	}
}
