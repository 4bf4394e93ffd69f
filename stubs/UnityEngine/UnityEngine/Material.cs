// Stand-in for the Unity engine (not Unity's code): a material's colour and shader values, kept; nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Color _color = Color.white;
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		public void SetFloat(string name, float value)
		{
			_values[name] = value;
		}

		public void SetInt(string name, int value)
		{
			_values[name] = value;
		}

		public void SetVector(string name, Vector4 value)
		{
			_values[name] = value;
		}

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

		private static readonly string SCALE = "_Scale";
		private static readonly string OFFSET = "_Offset";

		public void SetTextureScale(string name, Vector2 value)
		{
			_values[name + SCALE] = value;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			_values[name + OFFSET] = value;
		}
	}
}
