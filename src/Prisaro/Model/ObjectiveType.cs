namespace Prisaro.Model
{
	public enum ObjectiveType
	{
		NONE,
		GUIDE,
		GUIDE_TELEPORT,
		CHALLENGE,
		STORY_QUEST,
		STORY_QUEST_DIRECTION,
		PERSONNALITY_STAMPS,
		END_OF_STORY
	}
}
