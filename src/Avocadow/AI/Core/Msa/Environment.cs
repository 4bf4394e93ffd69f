namespace Avocadow.AI.Core.Msa
{
	/// <summary>
	/// The world the agents live in.
	/// </summary>
	public class Environment
	{
	}
}
