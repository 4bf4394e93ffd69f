// Stand-in for the Unity engine (not Unity's code): a prefab of the Resources folder, in its plainest form: a JSON
// file <path>.prefab.json naming the component types of its game object, e.g. {"components": ["Namespace.Type"]}, the
// blank child objects it holds by name ("children": ["Name"]) and the prefabs its components' fields point at
// ("fields": {"_field": "<path>"}).
using System;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static partial class Resources
	{
		private static GameObject LoadPrefab(string path)
		{
			string file = Path.Combine(root, path + ".prefab.json");
			if (!File.Exists(file))
			{
				return null;
			}
			JObject prefab = JObject.Parse(File.ReadAllText(file));
			GameObject gameObject = new GameObject(Path.GetFileName(path));
			gameObject.SetActive(false);
			gameObject.asset = true;
			JToken components = prefab["components"];
			if (components != null)
			{
				foreach (JToken component in components)
				{
					gameObject.AddComponent(FindType((string)component));
				}
			}
			JToken children = prefab["children"];
			if (children != null)
			{
				foreach (JToken child in children)
				{
					GameObject part = new GameObject((string)child);
					part.SetActive(false);
					part.asset = true;
					part.transform.SetParent(gameObject.transform);
				}
			}
			JObject fields = prefab["fields"] as JObject;
			if (fields != null)
			{
				foreach (JProperty field in fields.Properties())
				{
					foreach (Component component in gameObject.GetComponents<Component>())
					{
						FieldInfo info = component.GetType().GetField(field.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (info != null)
						{
							info.SetValue(component, LoadPrefab((string)field.Value));
						}
					}
				}
			}
			return gameObject;
		}

		private static System.Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				System.Type type = assembly.GetType(name);
				if (type != null)
				{
					return type;
				}
			}
			throw new ArgumentException("No component type " + name);
		}
	}
}
