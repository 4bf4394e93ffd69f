// Stand-in for the Unity engine (not Unity's code): a game object holds components; no rendering.
using System.Collections.Generic;
using System.Reflection;
using System;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		private readonly List<Component> _components = new List<Component>();
		private Transform _transform;
		private bool _active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			_transform = AddComponent<Transform>();
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public bool activeSelf
		{
			get { return _active; }
		}

		internal bool activeInHierarchy
		{
			get { return _active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool active = activeInHierarchy;
			_active = value;
			HierarchyChanged(active);
		}

		// As in Unity, the behaviours beneath an object that becomes active or inactive in the hierarchy are told
		// of it, but for those under an object that is inactive itself.
		internal void HierarchyChanged(bool wasActive)
		{
			if (activeInHierarchy != wasActive)
			{
				Propagate(!wasActive);
			}
		}

		private void Propagate(bool value)
		{
			foreach (Component component in _components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour == null)
				{
					continue;
				}
				if (value)
				{
					EngineLoop.Activate(behaviour);
				}
				else if (behaviour.awoken && behaviour.enabled)
				{
					EngineLoop.Send(behaviour, "OnDisable");
				}
			}
			foreach (Transform child in _transform.children.ToArray())
			{
				if (child.gameObject._active)
				{
					child.gameObject.Propagate(value);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(System.Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (!_components.Exists(c => required.type.IsInstanceOfType(c)))
				{
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.Attach(this);
			_components.Add(component);
			ReplaceTransform(component as RectTransform);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				EngineLoop.Register(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in _components)
			{
				T found = component as T;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component component in _components)
			{
				if (component is T)
				{
					found.Add(component as T);
				}
			}
			return found.ToArray();
		}

		internal void RemoveComponent(Component component)
		{
			if (_components.Remove(component))
			{
				EngineLoop.Unregister(component as MonoBehaviour);
				component.destroyed = true;
			}
		}

		internal void DestroyAll()
		{
			foreach (Transform child in new List<Transform>(_transform.children))
			{
				child.gameObject.DestroyAll();
			}
			foreach (Component component in new List<Component>(_components))
			{
				RemoveComponent(component);
			}
			_transform.SetParent(null);
			all.Remove(this);
			destroyed = true;
		}

		internal bool asset;

		internal static bool IsSerialized(FieldInfo field)
		{
			if (field.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
		}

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

		public T GetComponentInChildren<T>() where T : class
		{
			return _transform.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) where T : class
		{
			T[] found = _transform.GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return _transform.GetComponentsInChildren<T>();
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in all)
			{
				if (gameObject.name == name && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}
			return null;
		}

		private void ReplaceTransform(RectTransform rectTransform)
		{
			if (rectTransform == null || _transform == null)
			{
				return;
			}
			rectTransform.TakePlaceOf(_transform);
			RemoveComponent(_transform);
			_transform = rectTransform;
		}

		public GameObject gameObject
		{
			get { return this; }
		}
	}
}
