// Stand-in for the Unity engine (not Unity's code): a texture of the Resources folder, read from a plain-text
// image (PPM "P3": width, height, the largest value, then red green blue for each pixel, the top row first).
using System;
using System.IO;

namespace UnityEngine
{
	public static partial class Resources
	{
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
	}
}
