namespace Avocadow.Type
{
	/// <summary>
	/// What moves an actor: its speed, the speed it goes toward, the most it may reach, how fast it turns, and
	/// how hard it speeds up and slows down.
	/// </summary>
	public class Engine
	{
		private float _speed;
		private float _targetSpeed;
		private float _maxSpeed;
		private float _angularSpeed;
		private float _accelerationFactor = 1f;
		private float _deccelerationFactor = 1f;

		public float speed
		{
			get { return _speed; }
			set { _speed = value; }
		}

		public float targetSpeed
		{
			get { return _targetSpeed; }
			set { _targetSpeed = value; }
		}

		public float maxSpeed
		{
			get { return _maxSpeed; }
			set { _maxSpeed = value; }
		}

		public float angularSpeed
		{
			get { return _angularSpeed; }
			set { _angularSpeed = value; }
		}

		public float accelerationFactor
		{
			get { return _accelerationFactor; }
			set { _accelerationFactor = value; }
		}

		public float deccelerationFactor
		{
			get { return _deccelerationFactor; }
			set { _deccelerationFactor = value; }
		}
	}
}
