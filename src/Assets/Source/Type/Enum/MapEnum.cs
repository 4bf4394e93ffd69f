namespace Assets.Source.Type.Enum
{
	public enum MapEnum
	{
		TUTORIAL,
		COAST
	}
}
