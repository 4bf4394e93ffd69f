namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// Places the agent's limbs on the ground it walks.
	/// </summary>
	public class IKModule : AbstractModule
	{
	}
}
