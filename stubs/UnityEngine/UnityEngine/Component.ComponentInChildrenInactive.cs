// Stand-in for the Unity engine (not Unity's code): a part of a game object, finding one below it, inactive ones too when asked.
namespace UnityEngine
{
	public partial class Component
	{
		public T GetComponentInChildren<T>(bool includeInactive) where T : class
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
