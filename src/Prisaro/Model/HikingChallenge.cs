using QuestTool.Type;

namespace Prisaro.Model
{
	public class HikingChallenge : AbstractChallenge
	{
		public HikingChallenge()
		{
			type = QuestType.HIKING;
		}
	}
}
