using Avocadow.Type;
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

		/// <summary>Turns the actor toward the target (at once: the turn is the engine's animation).</summary>
		public void LookAt(Vector3 target)
		{
			Vector3 toward = new Vector3(target.x - position.x, 0f, target.z - position.z);
			if (toward.magnitude > 0f)
			{
				_direction = toward * (1f / toward.magnitude);
			}
			_completeLookAt.Execute(this);
		}
	}
}
