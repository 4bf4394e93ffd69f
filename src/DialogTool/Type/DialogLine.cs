using System.Collections.Generic;

namespace DialogTool.Type
{
	/// <summary>
	/// A line of a dialog: who says it (actor id) with which face, the key of its text in the dialog's
	/// translation file, whether the text is rich text, and the variables (e.g. "{:playerName}") the text holds.
	/// </summary>
	public class DialogLine
	{
		public int actorId = -1;
		public int facialExpression;
		public string localizedTextId = string.Empty;
		public bool isRichText;
		public List<string> stringVars;
	}
}
