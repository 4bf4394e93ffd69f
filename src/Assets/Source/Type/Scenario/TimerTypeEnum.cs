namespace Assets.Source.Type.Scenario
{
	public enum TimerTypeEnum
	{
		AVOCADOW,
		OWNION
	}
}
