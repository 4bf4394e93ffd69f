namespace DialogTool.Enum
{
	/// <summary>
	/// Where a dialog's text box stands up the screen.
	/// </summary>
	public enum DialogBackgroundVerticalLayoutType
	{
		BOTTOM,
		MIDDLE,
		TOP
	}
}
