// Stand-in for the Unity engine (not Unity's code): a game object's component found on it by type.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public Component GetComponent(System.Type type)
		{
			foreach (Component component in _components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}
	}
}
