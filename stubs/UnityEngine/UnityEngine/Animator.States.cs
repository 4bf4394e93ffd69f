// Stand-in for the Unity engine (not Unity's code, and no Unity API): the state a trigger takes an animator into when
// the scene's animator controller names it otherwise than after the trigger, as a host tells it.
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Animator
	{
		private readonly Dictionary<string, string> _states = new Dictionary<string, string>();

		public void NameState(string trigger, string state)
		{
			_states[trigger] = state;
		}

		private string StateOf(string trigger, string byDefault)
		{
			string state;
			return _states.TryGetValue(trigger, out state) ? state : byDefault;
		}
	}
}
