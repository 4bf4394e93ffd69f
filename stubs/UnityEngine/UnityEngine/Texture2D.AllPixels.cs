// Stand-in for the Unity engine (not Unity's code): all of an image's pixels, and one pixel, read and written for
// real.
namespace UnityEngine
{
	public partial class Texture2D
	{
		public Color[] GetPixels()
		{
			return (Color[])_pixels.Clone();
		}

		public void SetPixels(Color[] colors)
		{
			System.Array.Copy(colors, _pixels, _pixels.Length);
		}

		public Color GetPixel(int x, int y)
		{
			return _pixels[y * _width + x];
		}
	}
}
