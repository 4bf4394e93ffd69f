namespace Avocadow.AI.Core.Msa.Module
{
	public class IKModule : AbstractModule
	{
	}
}
