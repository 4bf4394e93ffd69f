// Stand-in for the Unity engine (not Unity's code): a group of UI elements taking input or not.
namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		private bool _interactable = true;

		public bool interactable
		{
			get { return _interactable; }
			set { _interactable = value; }
		}
	}
}
