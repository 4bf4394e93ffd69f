using UnityEngine;

namespace Prisaro.Type
{
	public class PlayerAnimation
	{
		private string _state;
		private Vector3 _offset;
		private Quaternion _rotation;

		public PlayerAnimation(string state) : this(state, Vector3.zero, Quaternion.identity)
		{
		}

		public PlayerAnimation(string state, Vector3 offset, Quaternion rotation)
		{
			_state = state;
			_offset = offset;
			_rotation = rotation;
		}

		public string state
		{
			get { return _state; }
		}

		public Vector3 offset
		{
			get { return _offset; }
		}

		public Quaternion rotation
		{
			get { return _rotation; }
		}
	}
}
