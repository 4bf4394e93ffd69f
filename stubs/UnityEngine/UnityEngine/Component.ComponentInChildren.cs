// Stand-in for the Unity engine (not Unity's code): a part of a game object, finding one below it.
namespace UnityEngine
{
	public partial class Component
	{
		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
