namespace Assets.Source.View.Map
{
	public enum IconViewEnum
	{
		STORY,
		CHALLENGE,
		TRAINER,
		CUSTOM_PLACE,
		QUEST_ASSISTANCE
	}
}
