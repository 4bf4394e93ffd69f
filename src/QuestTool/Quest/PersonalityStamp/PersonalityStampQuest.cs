using QuestTool.Enum;
using QuestTool.Type;

namespace QuestTool.Quest.PersonalityStamp
{
	public class PersonalityStampQuest : AbstractQuest
	{
		private PersonalityStampEnum _stamp;

		public PersonalityStampEnum stamp
		{
			get { return _stamp; }
			set { _stamp = value; }
		}
	}
}
