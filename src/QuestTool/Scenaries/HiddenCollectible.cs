namespace QuestTool.Scenaries
{
	/// <summary>
	/// A group of hidden collectibles on a map.
	/// </summary>
	public class HiddenCollectible
	{
	}
}
