// Stand-in for the Unity engine (not Unity's code): an image's size and filtering.

namespace UnityEngine
{
	public class Texture : Object
	{
		protected int _width;
		protected int _height;
		private FilterMode _filterMode = FilterMode.Bilinear;

		public int width
		{
			get { return _width; }
		}

		public int height
		{
			get { return _height; }
		}

		public FilterMode filterMode
		{
			get { return _filterMode; }
			set { _filterMode = value; }
		}

		private TextureWrapMode _wrapMode;

		public TextureWrapMode wrapMode
		{
			get { return _wrapMode; }
			set { _wrapMode = value; }
		}
	}
}
