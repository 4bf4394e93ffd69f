namespace Assets.Source.Type.Scenario.DataScenario
{
	public enum NativeTypeEnum
	{
		INT,
		FLOAT,
		STRING,
		COLOR
	}
}
