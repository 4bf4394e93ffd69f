// Stand-in for the Unity engine (not Unity's code): a part of a game object.
using System.Collections.Generic;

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

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> found = new List<T>();
			AddComponentsInChildren(transform, includeInactive, found);
			return found.ToArray();
		}

		private static void AddComponentsInChildren<T>(Transform node, bool includeInactive, List<T> found) where T : class
		{
			if (!includeInactive && !node.gameObject.activeSelf)
			{
				return;
			}
			found.AddRange(node.gameObject.GetComponents<T>());
			foreach (Transform child in node.children)
			{
				AddComponentsInChildren(child, includeInactive, found);
			}
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>(false);
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public T GetComponentInChildren<T>(bool includeInactive) where T : class
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
