namespace Avocadow.AI.Core.Msa.Module
{
	public class AuditionModule : AbstractModule
	{
	}
}
