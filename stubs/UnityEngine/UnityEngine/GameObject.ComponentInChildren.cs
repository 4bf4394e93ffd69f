// Stand-in for the Unity engine (not Unity's code): the first component of a type on a game object or under it.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public T GetComponentInChildren<T>() where T : class
		{
			return _transform.GetComponentInChildren<T>();
		}
	}
}
