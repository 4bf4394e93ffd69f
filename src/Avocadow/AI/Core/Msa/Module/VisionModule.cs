namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// What the agent sees.
	/// </summary>
	public class VisionModule : AbstractModule
	{
	}
}
