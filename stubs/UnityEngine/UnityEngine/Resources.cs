// Stand-in for the Unity engine (not Unity's code): the Resources folder. The game's src/Resources is copied
// beside the program (folder Resources); Load finds a file by its path without extension.
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class Resources
	{
		/// <summary>The file at path as a TextAsset; null when there is none or T is not a text asset.</summary>
		public static T Load<T>(string path) where T : Object
		{
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"), path);
			string directory = Path.GetDirectoryName(file);
			if (!Directory.Exists(directory))
			{
				return null;
			}
			string[] found = Directory.GetFiles(directory, Path.GetFileName(file) + ".*");
			if (found.Length == 0)
			{
				return null;
			}
			TextAsset asset = new TextAsset(File.ReadAllText(found[0]));
			asset.name = Path.GetFileNameWithoutExtension(found[0]);
			return asset as T;
		}
	}
}
