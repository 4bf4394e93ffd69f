using System.Collections.Generic;

namespace Assets.Source.View
{
	public class InGameLog
	{
		private static Queue<string> _messages = new Queue<string>();

		public static Queue<string> messages
		{
			get { return _messages; }
		}
	}
}
