using UnityEngine;

namespace UIManager.Shape
{
	public abstract class AbstractShape
	{
		public abstract bool Contains(Vector2 point);
	}
}
