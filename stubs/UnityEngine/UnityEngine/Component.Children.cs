// Stand-in for the Unity engine (not Unity's code): the active components below a component's game object.
namespace UnityEngine
{
	public partial class Component
	{
		public T[] GetComponentsInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>(false);
		}
	}
}
