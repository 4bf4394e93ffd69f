namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// What the agent hears around it.
	/// </summary>
	public class AuditionModule : AbstractModule
	{
	}
}
