using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class LocomotionModule : AbstractModule
	{
		private IActor _actor;
		private Engine _engine;
		private Vector3 _lookAtTarget;
		private Vector3 _destination;
		private bool _moving;
		private Signal<Environment> _changed = new Signal<Environment>();

		public LocomotionModule(IActor actor)
		{
			_actor = actor;
			Actor engineActor = actor as Actor;
			_engine = engineActor != null && engineActor.engine != null ? engineActor.engine : new Engine();
		}

		public IActor Actor
		{
			get { return _actor; }
		}

		public Engine engine
		{
			get { return _engine; }
		}

		public Vector3 lookAtTarget
		{
			get { return _lookAtTarget; }
		}

		public bool moving
		{
			get { return _moving; }
		}

		public Signal<Environment> changed
		{
			get { return _changed; }
		}

		public void LookAt(Vector3 position)
		{
			_lookAtTarget = position;
		}

		public void MoveTo(Vector3 destination)
		{
			_destination = destination;
			_moving = true;
		}

		public void Stop()
		{
			_moving = false;
			_engine.speed = 0f;
		}

		public void Restore()
		{
			if (_engine.targetSpeed <= 0f)
			{
				_engine.targetSpeed = _engine.maxSpeed;
			}
		}

		public override void Update(Environment environment, float deltaTime)
		{
			if (!_moving || _actor == null || deltaTime <= 0f)
			{
				return;
			}
			float target = Mathf.Clamp(_engine.targetSpeed, 0f, _engine.maxSpeed);
			if (_engine.speed < target)
			{
				_engine.speed = Mathf.Clamp(_engine.speed + _engine.acceleration * _engine.accelerationFactor * deltaTime, 0f, target);
			}
			else
			{
				_engine.speed = Mathf.Clamp(_engine.speed - _engine.acceleration * _engine.deccelerationFactor * deltaTime, target, _engine.speed);
			}
			Transform transform = _actor.gameObject.transform;
			Vector3 toDestination = _destination - transform.position;
			float step = _engine.speed * deltaTime;
			if (toDestination.magnitude <= step)
			{
				transform.position = _destination;
				_moving = false;
			}
			else
			{
				transform.position = transform.position + toDestination * (step / toDestination.magnitude);
			}
			_changed.Execute(environment);
		}
	}
}
