using System.Collections.Generic;
using Ownion.Model;

namespace Prisaro.Model
{
	public class NavigationModel : AbstractStateModel
	{
		private Stack<Objective> _objectives = new Stack<Objective>();

		public Objective CurrentObjective()
		{
			return _objectives.Count > 0 ? _objectives.Peek() : null;
		}
	}
}
