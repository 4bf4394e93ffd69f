using QuestTool.Type;

namespace Prisaro.Model
{
	public class CatchMeChallenge : AbstractChallenge
	{
		public CatchMeChallenge()
		{
			type = QuestType.CATCH_ME;
		}
	}
}
