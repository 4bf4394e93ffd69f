// Stand-in for the Unity engine (not Unity's code): the active components below a component's game object.
namespace UnityEngine
{
	public partial class Component
	{
		/// <summary>The components of type T on this game object and the active ones below it.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>(false);
		}
	}
}
