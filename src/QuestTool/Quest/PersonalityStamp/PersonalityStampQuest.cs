using QuestTool.Type;

namespace QuestTool.Quest.PersonalityStamp
{
	public class PersonalityStampQuest : AbstractQuest
	{
	}
}
