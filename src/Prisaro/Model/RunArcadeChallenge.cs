using QuestTool.Type;

namespace Prisaro.Model
{
	public class RunArcadeChallenge : AbstractChallenge
	{
		public RunArcadeChallenge()
		{
			type = QuestType.RUN_ARCADE;
		}
	}
}
