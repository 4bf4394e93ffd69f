using Avocadow.Type;
using Signal;
using UnityEngine;

namespace Avocadow.AI.Core
{
	public class Actor : IActor
	{
		private GameObject _gameObject;
		private Engine _engine;
		private Signal<IActor> _completeLookAt = new Signal<IActor>();

		public Actor(GameObject gameObject, Engine engine)
		{
			_gameObject = gameObject;
			_engine = engine;
		}

		public Vector3 position
		{
			get { return _gameObject.transform.position; }
			set { _gameObject.transform.position = value; }
		}

		public Vector3 direction
		{
			get { return _gameObject.transform.rotation * new Vector3(0f, 0f, 1f); }
		}

		public Quaternion orientation
		{
			get { return _gameObject.transform.rotation; }
			set { _gameObject.transform.rotation = value; }
		}

		public GameObject gameObject
		{
			get { return _gameObject; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		public Engine engine
		{
			get { return _engine; }
		}

		public Signal<IActor> completeLookAt
		{
			get { return _completeLookAt; }
		}
	}
}
