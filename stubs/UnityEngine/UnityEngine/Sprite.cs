// Stand-in for the Unity engine (not Unity's code): an image of the game's assets for the UI. Nothing is drawn.

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Texture2D texture;
	}
}
