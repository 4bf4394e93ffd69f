namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// A character of the simulation: the player, a horse, an NPC.
	/// </summary>
	public class Agent
	{
	}
}
