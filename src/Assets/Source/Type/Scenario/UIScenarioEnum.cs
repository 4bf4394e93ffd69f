namespace Assets.Source.Type.Scenario
{
	public enum UIScenarioEnum
	{
		HIDE_HIGHLIGHT = 84,
		HIDE_POPUP = 74,
		HIDE_UI = 36
	}
}
