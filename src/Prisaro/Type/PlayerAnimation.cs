using UnityEngine;

namespace Prisaro.Type
{
	/// <summary>
	/// An animation of the player's horse: its animator state, and for animations that move the horse, the
	/// move and turn the animation makes.
	/// </summary>
	public class PlayerAnimation
	{
		private string _state;
		private Vector3 _deltaPosition = Vector3.zero;
		private Quaternion _deltaRotation = Quaternion.identity;

		public PlayerAnimation(string state)
		{
			_state = state;
		}

		public PlayerAnimation(string state, Vector3 deltaPosition, Quaternion deltaRotation)
		{
			_state = state;
			_deltaPosition = deltaPosition;
			_deltaRotation = deltaRotation;
		}

		public string state
		{
			get { return _state; }
		}

		public Vector3 deltaPosition
		{
			get { return _deltaPosition; }
		}

		public Quaternion deltaRotation
		{
			get { return _deltaRotation; }
		}
	}
}
