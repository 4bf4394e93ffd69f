// Stand-in for the Unity UI add-on's line renderer (not its code): the line's points, kept; nothing drawn.
namespace UnityEngine.UI
{
	public class UILineRenderer : Graphic
	{
		private Vector2[] _points = new Vector2[0];

		public Vector2[] Points
		{
			get { return _points; }
			set { _points = value; }
		}
	}
}
