// Stand-in for the Unity engine (not Unity's code): a texture's wrap mode, kept.
namespace UnityEngine
{
	public partial class Texture
	{
		private TextureWrapMode _wrapMode;

		public TextureWrapMode wrapMode
		{
			get { return _wrapMode; }
			set { _wrapMode = value; }
		}
	}
}
