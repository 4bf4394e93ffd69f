using QuestTool.Type;

namespace Prisaro.Model
{
	public class CollectFreeChallenge : AbstractChallenge
	{
		public CollectFreeChallenge()
		{
			type = QuestType.COLLECT_FREE;
		}
	}
}
