// Stand-in for the Unity engine (not Unity's code): an active game object found by its name.
namespace UnityEngine
{
	public sealed partial class GameObject
	{
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in all)
			{
				if (gameObject.name == name && gameObject.activeSelf)
				{
					return gameObject;
				}
			}
			return null;
		}
	}
}
