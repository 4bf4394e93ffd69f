namespace Assets.Source.Type.Scenario
{
	public enum MoveType
	{
		TELEPORT
	}
}
