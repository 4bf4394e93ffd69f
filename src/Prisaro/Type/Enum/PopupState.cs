namespace Prisaro.Type.Enum
{
	public enum PopupState
	{
		STORY_QUEST = (int)PopUpNames.START_QUEST,
		STORY_QUEST_END = (int)PopUpNames.FINISH_QUEST,
		STORY_QUEST_FAIL = (int)PopUpNames.FINISH_QUEST_FAILURE
	}
}
