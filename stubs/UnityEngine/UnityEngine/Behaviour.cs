// Stand-in for the Unity engine (not Unity's code): a component that can be enabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; }
		}
	}
}
