using QuestTool.Type;

namespace QuestTool.Quest.PersonalityStamp
{
	/// <summary>
	/// A quest that gives the horse a personality stamp.
	/// </summary>
	public class PersonalityStampQuest : AbstractQuest
	{
	}
}
