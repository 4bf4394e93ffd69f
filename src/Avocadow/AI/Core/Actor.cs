using Avocadow.Type;
using Ownion.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core
{
	/// <summary>
	/// An agent's body: a game object moved by an engine.
	/// </summary>
	public class Actor : IActor
	{
		private GameObject _gameObject;
		private Engine _engine;
		private Vector3 _direction = new Vector3(0f, 0f, 1f);
		private Signal<IActor> _completeLookAt = new Signal<IActor>();
		/// <summary>A turn takes a frame at least.</summary>
		private static readonly float MIN_TURN_DURATION = 0.001f;
		private Timer _turn;
		private Vector3 _lookAtDirection;

		public Actor(GameObject gameObject, Engine engine)
		{
			_gameObject = gameObject;
			_engine = engine;
		}

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Engine engine
		{
			get { return _engine; }
		}

		public Vector3 position
		{
			get { return _gameObject.transform.position; }
		}

		public Vector3 direction
		{
			get { return _direction; }
		}

		public Signal<IActor> completeLookAt
		{
			get { return _completeLookAt; }
		}

		/// <summary>Turns the actor toward the target at its engine's angular speed (radians a second);
		/// completeLookAt tells when it faces it.</summary>
		public void LookAt(Vector3 target)
		{
			Vector3 toward = new Vector3(target.x - position.x, 0f, target.z - position.z);
			_lookAtDirection = toward.magnitude > 0f ? toward * (1f / toward.magnitude) : _direction;
			float angle = Vector3.Angle(_direction, _lookAtDirection) * (float)System.Math.PI / 180f;
			float duration = _engine.angularSpeed > 0f ? angle / _engine.angularSpeed : 0f;
			if (_turn != null)
			{
				_turn.Dispose();
			}
			_turn = new Timer(System.Math.Max(duration, MIN_TURN_DURATION), false);
			_turn.ticked.Bind(TurnedHandler);
			_turn.Start();
		}

		private void TurnedHandler(Timer timer)
		{
			_turn.Dispose();
			_turn = null;
			_direction = _lookAtDirection;
			_completeLookAt.Execute(this);
		}
	}
}
