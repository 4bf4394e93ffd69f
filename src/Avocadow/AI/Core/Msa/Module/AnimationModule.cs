using System.Collections.Generic;

namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// Plays the agent's animations: a triggered animation parameter stays locked until its animation ends.
	/// </summary>
	public class AnimationModule : AbstractModule
	{
		private List<string> _locked = new List<string>();

		public void Trigger(string parameter)
		{
			if (!_locked.Contains(parameter))
			{
				_locked.Add(parameter);
			}
		}

		public void EndAnimation(string parameter)
		{
			_locked.Remove(parameter);
		}

		public bool IsLocked(string parameter)
		{
			return _locked.Contains(parameter);
		}
	}
}
