// Stand-in for the Unity engine (not Unity's code): a scripted component. Its messages (Awake, OnEnable,
// Start, Update, OnDestroy ...) are found by name and called by EngineLoop the way Unity calls them.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine);
		}
	}
}
