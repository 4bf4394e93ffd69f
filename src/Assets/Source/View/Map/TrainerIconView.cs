using QuestTool.Quest.PersonalityStamp;

namespace Assets.Source.View.Map
{
	public class TrainerIconView : MapIconView
	{
		public void SetData(PersonalityStampQuest stampQuest)
		{
		}
	}
}
