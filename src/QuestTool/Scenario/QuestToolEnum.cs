namespace QuestTool.Scenario
{
	public enum QuestToolEnum
	{
		COUNTDOWN = 5,
		PLAYER = 15,
		PLAYER_QUEST = 109,
		QUEST_NPC = 54,
		WORLD_POSITION = 18
	}
}
