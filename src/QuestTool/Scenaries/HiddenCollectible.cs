namespace QuestTool.Scenaries
{
	public class HiddenCollectible
	{
		public int lastCollect = -1;

		public int GetLastCollected()
		{
			return lastCollect;
		}
	}
}
