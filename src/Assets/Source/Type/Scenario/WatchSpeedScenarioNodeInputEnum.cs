namespace Assets.Source.Type.Scenario
{
	public enum WatchSpeedScenarioNodeInputEnum
	{
		ACTORKEY
	}
}
