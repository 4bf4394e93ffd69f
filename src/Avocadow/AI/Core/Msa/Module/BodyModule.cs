using Avocadow.Type;
using UnityEngine;

namespace Avocadow.AI.Core.Msa.Module
{
	/// <summary>
	/// The agent's body: where it stands, where it faces, and its settings (the sphere it fills).
	/// </summary>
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

		/// <summary>Where the body stands.</summary>
		public Vector3 Origin
		{
			get { return _position; }
		}

		/// <summary>Where the body faces.</summary>
		public Quaternion Rotation
		{
			get { return _rotation; }
		}

		public Body body
		{
			get { return _body; }
		}
	}
}
