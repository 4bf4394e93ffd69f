// Stand-in for the Unity engine (not Unity's code): the texture a sprite is cut from.
namespace UnityEngine
{
	public partial class Sprite
	{
		public Texture2D texture;
	}
}
