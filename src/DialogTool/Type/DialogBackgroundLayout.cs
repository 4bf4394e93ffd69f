using DialogTool.Enum;

namespace DialogTool.Type
{
	public class DialogBackgroundLayout
	{
		public DialogBackgroundHorizontalLayoutType horizontalLayout = DialogBackgroundHorizontalLayoutType.CENTER;
		public DialogBackgroundVerticalLayoutType verticalLayout = DialogBackgroundVerticalLayoutType.BOTTOM;
	}
}
