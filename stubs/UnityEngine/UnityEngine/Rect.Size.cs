// Stand-in for the Unity engine (not Unity's code): a rectangle's width and height together.
namespace UnityEngine
{
	public partial struct Rect
	{
		public Vector2 size
		{
			get { return new Vector2(_width, _height); }
		}
	}
}
