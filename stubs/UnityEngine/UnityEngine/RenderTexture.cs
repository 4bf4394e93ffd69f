// Stand-in for the Unity engine (not Unity's code): a texture a camera renders into; nothing is rendered here.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
			_width = width;
			_height = height;
		}
	}
}
