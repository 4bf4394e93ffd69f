namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// How the agent finds its way.
	/// </summary>
	public class NavigationModule : AbstractModule
	{
	}
}
