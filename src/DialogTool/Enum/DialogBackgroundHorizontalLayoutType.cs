namespace DialogTool.Enum
{
	/// <summary>
	/// Where a dialog's text box stands across the screen: centred with margins, wide, on the left or on the right.
	/// </summary>
	public enum DialogBackgroundHorizontalLayoutType
	{
		CENTER,
		FULL,
		LEFT,
		RIGHT
	}
}
