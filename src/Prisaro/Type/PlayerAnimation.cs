using UnityEngine;

namespace Prisaro.Type
{
	public class PlayerAnimation
	{
		private string _state;

		public PlayerAnimation(string state)
		{
			_state = state;
		}

		public PlayerAnimation(string state, Vector3 offset, Quaternion rotation) : this(state)
		{
		}

		public string state
		{
			get { return _state; }
		}
	}
}
