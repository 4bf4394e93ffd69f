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

		public static void Destroy(Object obj)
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
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.SetActive(false);
			foreach (Component component in source.GetComponents<Component>())
			{
				if (component.GetType() == typeof(Transform))
				{
					continue;
				}
				Component added = copy.AddComponent(component.GetType());
				for (System.Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
				{
					foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
					{
						if (GameObject.IsSerialized(field))
						{
							field.SetValue(added, field.GetValue(component));
						}
					}
				}
			}
			copy.SetActive(source.activeSelf || source.asset);
			if (original is GameObject)
			{
				return (T)(Object)copy;
			}
			return (T)(Object)System.Array.Find(copy.GetComponents<Component>(), c => c.GetType() == original.GetType());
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
	}
}
