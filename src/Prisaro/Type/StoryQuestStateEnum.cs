using QuestTool.Enum;

namespace Prisaro.Type
{
	public static class StoryQuestStateEnum
	{
		public const QuestState NONE = QuestState.WAITING;
	}
}
