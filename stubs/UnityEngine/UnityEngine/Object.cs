// Stand-in for the Unity engine (not Unity's code): the base of engine objects.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string _name = string.Empty;
		internal bool destroyed;

		public string name
		{
			get { return _name; }
			set { _name = value; }
		}

		private static readonly List<Object> _pendingDestroys = new List<Object>();

		// As in Unity, the object goes at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null && !_pendingDestroys.Contains(obj))
			{
				_pendingDestroys.Add(obj);
			}
		}

		internal static void DestroyPending()
		{
			Object[] pending = _pendingDestroys.ToArray();
			_pendingDestroys.Clear();
			foreach (Object obj in pending)
			{
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.DestroyAll();
				return;
			}
			Component component = obj as Component;
			if (component != null)
			{
				component.gameObject.RemoveComponent(component);
			}
			obj.destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original is GameObject ? (GameObject)(Object)original : ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(copies))
			{
				if (pair.Key is Component && pair.Key.GetType() != typeof(Transform))
				{
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			ActivateHierarchy(source, copies);
			if (source.asset)
			{
				((GameObject)copies[source]).SetActive(true);
			}
			return (T)copies[original];
		}

		// The copy is built inactive, its references inside the original pointed at their copies, then woken as
		// the original is, as Unity's Instantiate does.
		private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.SetActive(false);
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (Component component in source.GetComponents<Component>())
			{
				if (component.GetType() != typeof(Transform))
				{
					copies[component] = copy.AddComponent(component.GetType());
				}
			}
			foreach (Transform child in source.transform.children)
			{
				CopyHierarchy(child.gameObject, copies).transform.SetParent(copy.transform);
			}
			return copy;
		}

		// What Unity serializes is copied: a script's public and [SerializeField] fields, an engine part's settings;
		// an engine part's own events and lists stay its own.
		private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
		{
			for (System.Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
			{
				bool engine = type.Assembly == typeof(Object).Assembly;
				foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (!engine && !GameObject.IsSerialized(field))
					{
						continue;
					}
					object value = field.GetValue(source);
					Object reference = value as Object;
					if (!ReferenceEquals(reference, null))
					{
						if (copies.ContainsKey(reference))
						{
							value = copies[reference];
						}
					}
					else if (engine && value != null && !(value is string) && !field.FieldType.IsValueType)
					{
						continue;
					}
					field.SetValue(copy, value);
				}
			}
		}

		private static void ActivateHierarchy(GameObject source, Dictionary<Object, Object> copies)
		{
			((GameObject)copies[source]).SetActive(source.activeSelf || source.asset);
			foreach (Transform child in source.transform.children)
			{
				ActivateHierarchy(child.gameObject, copies);
			}
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null;
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			GameObject go = copy is GameObject ? (GameObject)copy : ((Component)copy).gameObject;
			go.transform.position = position;
			go.transform.rotation = rotation;
			return copy;
		}
	}
}
