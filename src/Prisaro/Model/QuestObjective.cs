namespace Prisaro.Model
{
	public class QuestObjective
	{
		public enum Type
		{
			MAP = 2,
			CAPS = 16
		}
	}
}
