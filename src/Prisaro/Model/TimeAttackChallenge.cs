using QuestTool.Type;

namespace Prisaro.Model
{
	public class TimeAttackChallenge : AbstractChallenge
	{
		public TimeAttackChallenge()
		{
			type = QuestType.TIME_ATTACK;
			timerBased = true;
		}
	}
}
