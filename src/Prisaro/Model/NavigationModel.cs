using System.Collections.Generic;
using Ownion.Model;

namespace Prisaro.Model
{
	/// <summary>
	/// The player's objectives, stacked: the last one stacked is the one the game guides to.
	/// </summary>
	public class NavigationModel : AbstractStateModel
	{
		private Stack<Objective> _objectives = new Stack<Objective>();

		/// <summary>The objective the game guides to, or null when there is none.</summary>
		public Objective CurrentObjective()
		{
			return _objectives.Count > 0 ? _objectives.Peek() : null;
		}
	}
}
