// Stand-in for the Unity engine (not Unity's code): a game object is its own game object.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public GameObject gameObject
		{
			get { return this; }
		}
	}
}
