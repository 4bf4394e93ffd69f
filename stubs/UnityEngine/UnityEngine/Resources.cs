// Stand-in for the Unity engine (not Unity's code): the assets of the game's Resources folder, read from the
// folder src/Resources of the source tree (found by walking up from the running program's folder, or named by
// the environment variable PRISARO_RESOURCES). A path is given without its extension, as in Unity.
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class Resources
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
						_root = FindRoot(AppDomain.CurrentDomain.BaseDirectory)
							?? FindRoot(Path.GetDirectoryName(typeof(Resources).Assembly.Location))
							?? Path.Combine("src", "Resources");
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
	}
}
