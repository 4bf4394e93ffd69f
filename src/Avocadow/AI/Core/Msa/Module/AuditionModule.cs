namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// What the agent hears.
	/// </summary>
	public class AuditionModule : AbstractModule
	{
	}
}
