namespace Assets.Source.Type.Scenario
{
	public enum UIElementEnum
	{
		TEXT,
		IMAGE,
		BUTTON
	}
}
