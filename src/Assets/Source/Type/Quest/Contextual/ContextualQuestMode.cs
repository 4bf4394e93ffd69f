namespace Assets.Source.Type.Quest.Contextual
{
	/// <summary>
	/// What starts a contextual quest: the application entering a state, or a popup shown.
	/// </summary>
	public enum ContextualQuestMode
	{
		APPLICATION_STATE,
		POPUP
	}
}
