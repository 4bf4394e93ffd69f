using Avocadow.Type;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	public class BodyModule : AbstractModule
	{
		private Vector3 _position;
		private Quaternion _rotation;
		private Body _body;

		public BodyModule(Vector3 position, Quaternion rotation, Body body)
		{
			_position = position;
			_rotation = rotation;
			_body = body;
		}

		public Vector3 Origin
		{
			get { return _position; }
		}

		public Quaternion Rotation
		{
			get { return _rotation; }
		}

		public void SetOrigin(Vector3 position)
		{
			_position = position;
		}

		public void SetOrigin(Vector3 position, Quaternion rotation)
		{
			_position = position;
			_rotation = rotation;
		}

		public Body body
		{
			get { return _body; }
		}
	}
}
