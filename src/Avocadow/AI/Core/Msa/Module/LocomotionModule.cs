using System;
using System.Collections.Generic;
using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class LocomotionModule : AbstractModule
	{
		private IActor _actor;
		private Engine _engine;
		private Signal<Pace> _paceIdChanged = new Signal<Pace>();
		private Vector3 _destination;
		private bool _moving;
		private bool _driven;
		private float _steering;
		private float[] _paces = new float[0];
		private int _paceId;
		private Signal<Environment> _changed = new Signal<Environment>();
		private Dictionary<float, Signal<LocomotionModule>> _speedReached = new Dictionary<float, Signal<LocomotionModule>>();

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

		public Signal<Pace> paceIdChanged
		{
			get { return _paceIdChanged; }
		}

		public bool moving
		{
			get { return _moving; }
		}

		public Signal<Environment> changed
		{
			get { return _changed; }
		}

		public void Bind(float speed, Action<LocomotionModule> callback)
		{
			Signal<LocomotionModule> speedReached;
			if (!_speedReached.TryGetValue(speed, out speedReached))
			{
				speedReached = new Signal<LocomotionModule>();
				_speedReached[speed] = speedReached;
			}
			speedReached.Bind(callback);
		}

		public void Unbind(float speed, Action<LocomotionModule> callback)
		{
			Signal<LocomotionModule> speedReached;
			if (_speedReached.TryGetValue(speed, out speedReached))
			{
				speedReached.Unbind(callback);
			}
		}

		public bool HasSpeedCallback(float speed, Action<LocomotionModule> callback)
		{
			Signal<LocomotionModule> speedReached;
			return _speedReached.TryGetValue(speed, out speedReached) && speedReached.HasCallback(callback);
		}

		public void LookAt(Vector3 position)
		{
			Transform transform = _actor.gameObject.transform;
			Vector3 direction = position - transform.position;
			direction.y = 0f;
			if (direction != Vector3.zero)
			{
				transform.rotation = Quaternion.LookRotation(direction);
			}
		}

		public void MoveTo(Vector3 destination)
		{
			_destination = destination;
			_moving = true;
		}

		public void Drive(float[] paces)
		{
			_paces = paces;
			_driven = true;
		}

		public void Steer(float angle)
		{
			_steering += angle;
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
			if (_driven && deltaTime > 0f)
			{
				Ride(environment, deltaTime);
				return;
			}
			if (!_moving || _actor == null || deltaTime <= 0f)
			{
				return;
			}
			UpdateSpeed(deltaTime);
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
				transform.rotation = Quaternion.LookRotation(toDestination);
			}
			_changed.Execute(environment);
		}

		private void Ride(Environment environment, float deltaTime)
		{
			UpdateSpeed(deltaTime);
			Transform transform = _actor.gameObject.transform;
			float turn = Mathf.Clamp(_steering, -_engine.angularSpeed * deltaTime, _engine.angularSpeed * deltaTime);
			_steering -= turn;
			transform.rotation = transform.rotation * Quaternion.AngleAxis(turn, new Vector3(0f, 1f, 0f));
			transform.position = transform.position + transform.forward * (_engine.speed * deltaTime);
			int paceId = _paces.Length - 1;
			for (int i = 0; i < _paces.Length; i++)
			{
				if (_engine.speed <= _paces[i])
				{
					paceId = i;
					break;
				}
			}
			if (paceId != _paceId)
			{
				_paceId = paceId;
				_paceIdChanged.Execute(new Pace(paceId));
			}
			_changed.Execute(environment);
		}

		private void UpdateSpeed(float deltaTime)
		{
			float previous = _engine.speed;
			float target = Mathf.Clamp(_engine.targetSpeed, 0f, _engine.maxSpeed);
			if (_engine.speed < target)
			{
				_engine.speed = Mathf.Clamp(_engine.speed + _engine.acceleration * _engine.accelerationFactor * deltaTime, 0f, target);
			}
			else
			{
				_engine.speed = Mathf.Clamp(_engine.speed - _engine.acceleration * _engine.deccelerationFactor * deltaTime, target, _engine.speed);
			}
			foreach (KeyValuePair<float, Signal<LocomotionModule>> speedReached in new List<KeyValuePair<float, Signal<LocomotionModule>>>(_speedReached))
			{
				if ((previous < speedReached.Key && _engine.speed >= speedReached.Key) || (previous > speedReached.Key && _engine.speed <= speedReached.Key))
				{
					speedReached.Value.Execute(this);
				}
			}
		}
	}
}
