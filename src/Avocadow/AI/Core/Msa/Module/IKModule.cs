namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// The agent's limbs placed on what they touch (inverse kinematics).
	/// </summary>
	public class IKModule : AbstractModule
	{
	}
}
