// Stand-in for the Unity engine (not Unity's code): the active components of a type on a game object or under it.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public T[] GetComponentsInChildren<T>() where T : class
		{
			return _transform.GetComponentsInChildren<T>();
		}
	}
}
