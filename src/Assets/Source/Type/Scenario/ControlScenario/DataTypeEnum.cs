namespace Assets.Source.Type.Scenario.ControlScenario
{
	public enum DataTypeEnum
	{
		INT
	}
}
