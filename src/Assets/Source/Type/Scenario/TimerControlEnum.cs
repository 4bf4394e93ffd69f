namespace Assets.Source.Type.Scenario
{
	public enum TimerControlEnum
	{
		START,
		STOP,
		PAUSE
	}
}
