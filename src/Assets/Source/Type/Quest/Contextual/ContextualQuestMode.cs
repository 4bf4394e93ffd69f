namespace Assets.Source.Type.Quest.Contextual
{
	public enum ContextualQuestMode
	{
		APPLICATION_STATE,
		POPUP
	}
}
