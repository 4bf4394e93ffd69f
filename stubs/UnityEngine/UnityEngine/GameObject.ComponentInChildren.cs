// Stand-in for the Unity engine (not Unity's code): the first component of a type on a game object or under it, among
// the active ones or all.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public T GetComponentInChildren<T>() where T : class
		{
			return _transform.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) where T : class
		{
			T[] found = _transform.GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
