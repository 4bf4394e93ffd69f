namespace Avocadow.AI.Core.Msa.Module
{
	public class LocomotionEngine
	{
		private float _speed;
		private float _targetSpeed;
		private float _maxSpeed;
		private float _angularSpeed;
		private float _deccelerationFactor;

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

		public float deccelerationFactor
		{
			get { return _deccelerationFactor; }
			set { _deccelerationFactor = value; }
		}
	}
}
