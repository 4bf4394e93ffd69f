/*
 * Carries a player location to save: a Unity world position, a rotation and a scene id under
 * SAVE_PLAYER_LOCATION. Vector3 and Quaternion are value types, so the event holds its own copies,
 * and later changes to the caller's variables do not affect it.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	using UnityEngine;

	public class LocationEvent : MVCEvent
	{
		public static readonly int SAVE_PLAYER_LOCATION = EventIdProvider.GetNextId (typeof(LocationEvent).Name + ".SAVE_PLAYER_LOCATION");

		/// <summary>
		/// Both initializers are overwritten by the constructor; they apply only before it runs.
		/// </summary>
		private Vector3 _position = Vector3.zero;

		public Vector3 position {
			get {
				return _position;
			}
		}

		private Quaternion _rotation = Quaternion.identity;

		public Quaternion rotation {
			get {
				return _rotation;
			}
		}

		private int _sceneId;

		public int sceneId {
			get {
				return _sceneId;
			}
		}

		public LocationEvent (int eventId, Vector3 position, Quaternion rotation, int sceneId) : base (eventId)
		{
			_position = position;
			_rotation = rotation;
			_sceneId = sceneId;
		}
	}
}
