namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// The agent's body.
	/// </summary>
	public class BodyModule : AbstractModule
	{
	}
}
