// Stand-in for the Unity engine (not Unity's code): an animation state machine; nothing is animated here.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void SetTrigger(string name)
		{
		}
	}
}
