using QuestTool.Quest.PersonalityStamp;

namespace Assets.Source.View.Map
{
	public class TrainerIconView : MapIconView
	{
		private PersonalityStampQuest _stampQuest;

		public PersonalityStampQuest stampQuest
		{
			get { return _stampQuest; }
		}

		public void SetData(PersonalityStampQuest stampQuest)
		{
			_stampQuest = stampQuest;
		}
	}
}
