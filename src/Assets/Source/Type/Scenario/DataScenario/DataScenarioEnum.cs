namespace Assets.Source.Type.Scenario.DataScenario
{
	public enum DataScenarioEnum
	{
		PARAM = 69,
		PATH = 21,
		PATH_GRID = 43,
		TRANSLATE_STRING = 39
	}
}
