// Stand-in for the Unity engine (not Unity's code): a part of a game object.
namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject _gameObject;

		internal void Attach(GameObject owner)
		{
			_gameObject = owner;
			name = owner.name;
		}

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return _gameObject.GetComponent<T>();
		}
	}
}
