namespace DialogTool.Enum
{
	public enum DialogBackgroundVerticalLayoutType
	{
		BOTTOM,
		MIDDLE,
		TOP
	}
}
