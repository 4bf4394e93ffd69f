using System.Collections.Generic;

namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// The agent's animations: an animation locked (playing and not to be cut) is told by IsLocked.
	/// </summary>
	public class AnimationModule : AbstractModule
	{
		private List<string> _locked = new List<string>();

		public List<string> locked
		{
			get { return _locked; }
		}

		public bool IsLocked(string animation)
		{
			return _locked.Contains(animation);
		}
	}
}
