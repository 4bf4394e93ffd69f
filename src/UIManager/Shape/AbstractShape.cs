using UnityEngine;

namespace UIManager.Shape
{
	/// <summary>
	/// The area of the screen that an input zone covers: the input engine asks it whether a point, in screen pixels
	/// from the bottom left corner, falls inside.
	/// </summary>
	public abstract class AbstractShape
	{
		public abstract bool Contains(Vector2 point);
	}
}
