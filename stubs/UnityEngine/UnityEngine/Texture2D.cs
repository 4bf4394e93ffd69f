// Stand-in for the Unity engine (not Unity's code): an image in memory. Nothing is drawn.

namespace UnityEngine
{
	public class Texture2D : Texture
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

		private TextureFormat _format;
		private Color[] _pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			_width = width;
			_height = height;
			_format = format;
			_pixels = new Color[width * height];
		}

		public static Texture2D whiteTexture
		{
			get
			{
				Texture2D texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
				for (int i = 0; i < texture._pixels.Length; i++)
				{
					texture._pixels[i] = Color.white;
				}
				return texture;
			}
		}

		public TextureFormat format
		{
			get { return _format; }
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				System.Array.Copy(_pixels, (y + j) * _width + x, block, j * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
			{
				System.Array.Copy(colors, j * blockWidth, _pixels, (y + j) * _width + x, blockWidth);
			}
		}

		public Color32[] GetPixels32()
		{
			Color32[] colors = new Color32[_pixels.Length];
			for (int i = 0; i < _pixels.Length; i++)
			{
				colors[i] = _pixels[i];
			}
			return colors;
		}

		public void SetPixels32(Color32[] colors)
		{
			for (int i = 0; i < colors.Length; i++)
			{
				_pixels[i] = colors[i];
			}
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}
	}
}
