// Stand-in for the Unity engine (not Unity's code): a prefab of the Resources folder, in its plainest form: a JSON
// file <path>.prefab.json naming the component types of its game object, e.g. {"components": ["Namespace.Type"]}.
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
