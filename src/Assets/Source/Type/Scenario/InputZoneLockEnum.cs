namespace Assets.Source.Type.Scenario
{
	public enum InputZoneLockEnum
	{
		NONE,
		LOCK,
		RELEASE
	}
}
