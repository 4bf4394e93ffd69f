namespace QuestTool.Scenaries
{
	/// <summary>
	/// A group of hidden collectibles on a map: lastCollect is the index of the last one the player collected
	/// (-1: none yet).
	/// </summary>
	public class HiddenCollectible
	{
		public int lastCollect = -1;

		public int GetLastCollected()
		{
			return lastCollect;
		}
	}
}
