namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// The agent's body: its shape in the world.
	/// </summary>
	public class BodyModule : AbstractModule
	{
	}
}
