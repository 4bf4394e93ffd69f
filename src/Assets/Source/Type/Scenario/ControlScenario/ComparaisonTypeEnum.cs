namespace Assets.Source.Type.Scenario.ControlScenario
{
	public enum ComparaisonTypeEnum
	{
		EQUAL = 1,
		GREATER = 2,
		LESS = 4
	}
}
