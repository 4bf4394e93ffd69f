// Stand-in for the Unity engine (not Unity's code): the assets of the game's Resources folder, read from the
// folder src/Resources of the source tree (found by walking up from the running program's folder, or named by
// the environment variable PRISARO_RESOURCES). A path is given without its extension, as in Unity.
using System.IO;
using System.Reflection;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public static class Resources
	{
		private const string ROOT_VARIABLE = "PRISARO_RESOURCES";
		private static readonly string[] TEXT_EXTENSIONS = new string[] { ".json", ".txt", ".xml", ".csv" };
		private static string _root;

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
			{
				return LoadText(path) as T;
			}
			if (typeof(T) == typeof(Texture2D))
			{
				return LoadTexture(path) as T;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
			{
				return LoadScriptableObject(typeof(T), path) as T;
			}
			if (typeof(T) == typeof(GameObject))
			{
				return LoadPrefab(path) as T;
			}
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		private static TextAsset LoadText(string path)
		{
			foreach (string extension in TEXT_EXTENSIONS)
			{
				string file = Path.Combine(root, path + extension);
				if (File.Exists(file))
				{
					TextAsset asset = new TextAsset(File.ReadAllText(file));
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			return null;
		}

		private static string root
		{
			get
			{
				if (_root == null)
				{
					_root = Environment.GetEnvironmentVariable(ROOT_VARIABLE);
					if (string.IsNullOrEmpty(_root))
					{
						_root = FindRoot(AppDomain.CurrentDomain.BaseDirectory);
					}
					if (_root == null)
					{
						_root = FindRoot(Path.GetDirectoryName(typeof(Resources).Assembly.Location));
					}
					if (_root == null)
					{
						_root = Path.Combine("src", "Resources");
					}
				}
				return _root;
			}
		}

		private static string FindRoot(string start)
		{
			for (DirectoryInfo dir = string.IsNullOrEmpty(start) ? null : new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				string candidate = Path.Combine(Path.Combine(dir.FullName, "src"), "Resources");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
			}
			return null;
		}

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

		private static ScriptableObject LoadScriptableObject(System.Type type, string path)
		{
			TextAsset file = LoadText(path);
			if (file == null)
			{
				return null;
			}
			ScriptableObject asset = (ScriptableObject)System.Activator.CreateInstance(type);
			JsonConvert.PopulateObject(file.text, asset);
			asset.name = file.name;
			return asset;
		}

		private static Texture2D LoadTexture(string path)
		{
			string file = Path.Combine(root, path + ".ppm");
			if (!File.Exists(file))
			{
				return null;
			}
			string[] values = File.ReadAllText(file).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int width = int.Parse(values[1]);
			int height = int.Parse(values[2]);
			float max = float.Parse(values[3]);
			Color[] pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++)
			{
				int row = height - 1 - i / width;
				int value = 4 + i * 3;
				pixels[row * width + i % width] = new Color(int.Parse(values[value]) / max, int.Parse(values[value + 1]) / max, int.Parse(values[value + 2]) / max);
			}
			Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
			texture.SetPixels(0, 0, width, height, pixels);
			texture.name = Path.GetFileName(path);
			return texture;
		}

		public static Object Load(string path, System.Type systemTypeInstance)
		{
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return LoadText(path);
			}
			return systemTypeInstance == typeof(GameObject) ? LoadPrefab(path) : null;
		}

		public static void UnloadUnusedAssets()
		{
		}
	}
}
