using QuestTool.Type;

namespace Prisaro.Model
{
	public class RescueChallenge : AbstractChallenge
	{
		public RescueChallenge()
		{
			type = QuestType.SEARCH_AND_RESCUE;
		}
	}
}
