// Stand-in for the Unity engine (not Unity's code): a UI image; it keeps its colour, draws nothing.
namespace UnityEngine.UI
{
	public partial class Image : Graphic
	{
		public Sprite sprite;
	}
}
