namespace DialogTool.Enum
{
	public enum DialogBackgroundHorizontalLayoutType
	{
		CENTER,
		FULL,
		LEFT,
		RIGHT
	}
}
