namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// Finds the agent's way through the world.
	/// </summary>
	public class NavigationModule : AbstractModule
	{
	}
}
