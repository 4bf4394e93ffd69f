namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// What the agent sees around it.
	/// </summary>
	public class VisionModule : AbstractModule
	{
	}
}
