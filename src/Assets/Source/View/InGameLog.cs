using System.Collections.Generic;

namespace Assets.Source.View
{
	/// <summary>
	/// The messages the game writes to its in-game log, oldest first.
	/// </summary>
	public class InGameLog
	{
		private static Queue<string> _messages = new Queue<string>();

		public static Queue<string> messages
		{
			get { return _messages; }
		}
	}
}
