namespace Assets.Source.Type.Enum
{
	public enum UIPartEnums
	{
		CIRCLE_EXCLAMATION,
		ARROW_DOWN_EXCLAMATION,
		ARROW_RIGHT
	}
}
