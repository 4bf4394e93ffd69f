namespace Avocadow.Type
{
	public class Engine
	{
		private float _speed;
		private float _targetSpeed;
		private float _maxSpeed;
		private float _acceleration = 1f;
		private float _angularSpeed;
		private float _accelerationFactor = 1f;
		private float _deccelerationFactor = 1f;
		private float _stopFactor = 1f;
		private bool _forceMapActorTransform;
		private bool _deepSync;
		private float _syncDeltaPosition;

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

		public float acceleration
		{
			get { return _acceleration; }
			set { _acceleration = value; }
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

		public bool forceMapActorTransform
		{
			get { return _forceMapActorTransform; }
			set { _forceMapActorTransform = value; }
		}

		public bool deepSync
		{
			get { return _deepSync; }
			set { _deepSync = value; }
		}

		public float syncDeltaPosition
		{
			get { return _syncDeltaPosition; }
			set { _syncDeltaPosition = value; }
		}

		public float stopFactor
		{
			get { return _stopFactor; }
			set { _stopFactor = value; }
		}
	}
}
