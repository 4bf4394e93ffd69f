using QuestTool.Type;

namespace Prisaro.Model
{
	public class FollowBirdChallenge : AbstractChallenge
	{
		public FollowBirdChallenge()
		{
			type = QuestType.FOLLOW_BIRD;
		}
	}
}
