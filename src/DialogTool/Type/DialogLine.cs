using System.Collections.Generic;

namespace DialogTool.Type
{
	public class DialogLine
	{
		public int actorId = -1;
		public int facialExpression;
		public string localizedTextId = string.Empty;
		public bool isRichText;
		public List<string> stringVars;
	}
}
