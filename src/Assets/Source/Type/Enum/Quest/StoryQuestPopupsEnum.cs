using Prisaro.Type.Enum;

namespace Assets.Source.Type.Enum.Quest
{
	public enum StoryQuestPopupsEnum
	{
		QUEST_START = (int)PopUpNames.START_QUEST,
		QUEST_REWARD = (int)PopUpNames.FINISH_QUEST
	}
}
