using QuestTool.Type;

namespace Prisaro.Model
{
	public class CollectSequenceChallenge : AbstractChallenge
	{
		public CollectSequenceChallenge()
		{
			type = QuestType.COLLECT_SEQUENCE;
		}
	}
}
