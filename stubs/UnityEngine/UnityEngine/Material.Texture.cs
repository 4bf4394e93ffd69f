// Stand-in for the Unity engine (not Unity's code): a material copied, its textures, colours and matrices by shader
// property kept; nothing drawn.
namespace UnityEngine
{
	public partial class Material
	{
		private static readonly string _MAIN_TEXTURE = "_MainTex";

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
			get { return GetTexture(_MAIN_TEXTURE); }
			set { SetTexture(_MAIN_TEXTURE, value); }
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

		public Texture GetTexture(string name)
		{
			object value;
			_values.TryGetValue(name, out value);
			return value as Texture;
		}

		public void SetColor(string name, Color value)
		{
			_values[name] = value;
		}

		public void SetMatrix(string name, Matrix4x4 value)
		{
			_values[name] = value;
		}
	}
}
