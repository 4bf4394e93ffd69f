using UnityEngine;

namespace UIManager.Shape
{
	public class RectShape : AbstractShape
	{
		private Rect _rect;

		public RectShape(Rect rect)
		{
			_rect = rect;
		}

		public RectShape(float x, float y, float width, float height)
		{
			_rect = new Rect(x, y, width, height);
		}

		public void Set(float x, float y, float width, float height)
		{
			_rect = new Rect(x, y, width, height);
		}

		public void Scale(float scaleX, float scaleY)
		{
			_rect = new Rect(_rect.x * scaleX, _rect.y * scaleY, _rect.width * scaleX, _rect.height * scaleY);
		}

		public override bool Contains(Vector2 point)
		{
			return _rect.Contains(point);
		}
	}
}
