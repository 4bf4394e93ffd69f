// Stand-in for the Unity engine (not Unity's code): a material copied, its textures and matrices kept; nothing drawn.
namespace UnityEngine
{
	public partial class Material
	{
		private Texture _mainTexture;
		private Vector2 _mainTextureScale = Vector2.one;
		private Vector2 _mainTextureOffset = Vector2.zero;

		public Material()
		{
		}

		public Material(Material source)
		{
			_color = source._color;
		}

		public Texture mainTexture
		{
			get { return _mainTexture; }
			set { _mainTexture = value; }
		}

		public Vector2 mainTextureScale
		{
			get { return _mainTextureScale; }
			set { _mainTextureScale = value; }
		}

		public Vector2 mainTextureOffset
		{
			get { return _mainTextureOffset; }
			set { _mainTextureOffset = value; }
		}

		public void SetTexture(string name, Texture value)
		{
			_values[name] = value;
		}

		public void SetMatrix(string name, Matrix4x4 value)
		{
			_values[name] = value;
		}
	}
}
