// Stand-in for the Unity engine (not Unity's code): a material's textures and colours by shader property, kept.
namespace UnityEngine
{
	public partial class Material
	{
		private static readonly string _MAIN_TEXTURE = "_MainTex";

		public Texture mainTexture
		{
			get { return GetTexture(_MAIN_TEXTURE); }
			set { SetTexture(_MAIN_TEXTURE, value); }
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
	}
}
