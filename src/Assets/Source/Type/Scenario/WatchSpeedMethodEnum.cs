namespace Assets.Source.Type.Scenario
{
	public enum WatchSpeedMethodEnum
	{
		SPEED,
		PACE,
		THEORIC_PACE
	}
}
