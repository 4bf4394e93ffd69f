using DialogTool.Enum;

namespace DialogTool.Type
{
	/// <summary>
	/// Where a dialog's text box stands on the screen.
	/// </summary>
	public class DialogBackgroundLayout
	{
		public DialogBackgroundHorizontalLayoutType horizontalLayout = DialogBackgroundHorizontalLayoutType.CENTER;
		public DialogBackgroundVerticalLayoutType verticalLayout = DialogBackgroundVerticalLayoutType.BOTTOM;
	}
}
