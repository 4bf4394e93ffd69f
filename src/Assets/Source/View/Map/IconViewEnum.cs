namespace Assets.Source.View.Map
{
	/// <summary>
	/// What a marker on the map shows.
	/// </summary>
	public enum IconViewEnum
	{
		STORY,
		CHALLENGE,
		TRAINER,
		CUSTOM_PLACE,
		QUEST_ASSISTANCE
	}
}
