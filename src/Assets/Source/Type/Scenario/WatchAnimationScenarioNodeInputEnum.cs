namespace Assets.Source.Type.Scenario
{
	public enum WatchAnimationScenarioNodeInputEnum
	{
		ACTORKEY
	}
}
