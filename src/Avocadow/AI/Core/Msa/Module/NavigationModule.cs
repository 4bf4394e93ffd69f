namespace Avocadow.AI.Core.Msa.Module
{
	public class NavigationModule : AbstractModule
	{
	}
}
