// Stand-in for the Unity engine (not Unity's code, and no Unity API): the states a trigger takes an animator through,
// one after the other, when the scene's animator controller names them otherwise than after the trigger, as a host
// tells it (a transition screen: Play, then Base Layer.TransitionIn, then Base Layer.TransitionOut).
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Animator
	{
		private readonly Dictionary<string, string[]> _states = new Dictionary<string, string[]>();

		public void NameState(string trigger, params string[] states)
		{
			_states[trigger] = states;
		}

		private string[] StatesOf(string trigger, string byDefault)
		{
			string[] states;
			return _states.TryGetValue(trigger, out states) ? states : new string[] { byDefault };
		}
	}
}
