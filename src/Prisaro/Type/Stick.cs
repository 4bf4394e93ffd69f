using UnityEngine;

namespace Prisaro.Type
{
	public class Stick
	{
		private bool _isActive;
		private Vector2 _realPosition = Vector2.zero;

		public bool isActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		public Vector2 realPosition
		{
			get { return _realPosition; }
			set { _realPosition = value; }
		}
	}
}
