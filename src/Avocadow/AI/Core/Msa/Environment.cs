namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// The simulation the agents live in.
	/// </summary>
	public class Environment
	{
	}
}
