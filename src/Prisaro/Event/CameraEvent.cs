/*
 * Pairs a UniqueCameraId with an optional Camera and exposes both read-only. The event ids for
 * registering, changing settings, freezing, resetting, bridge changes, saving pictures and
 * activation are each taken once from EventIdProvider.GetNextId when the static fields are
 * initialized.
 */
using Ownion.Event;
using UnityEngine;
using Prisaro.Type.Enum;

namespace Prisaro.Event
{
	public class CameraEvent : MVCEvent
	{
		private Camera _camera;
		private UniqueCameraId _cameraId;

		public static readonly int REGISTER_CAMERA = EventIdProvider.GetNextId("CameraEvent.REGISTER_CAMERA");
		public static readonly int CHANGE_SETTING = EventIdProvider.GetNextId("CameraEvent.CHANGE_SETTING");
		public static readonly int FREEZE = EventIdProvider.GetNextId("CameraEvent.FREEZE");
		public static readonly int RESET = EventIdProvider.GetNextId("CameraEvent.RESET");
		public static readonly int ON_BRIDGE = EventIdProvider.GetNextId("PlayerEvent.ON_BRIDGE");
		public static readonly int OFF_BRIDGE = EventIdProvider.GetNextId("PlayerEvent.OFF_BRIDGE");
		public static readonly int SAVE_PICTURE = EventIdProvider.GetNextId("CameraEvent.SAVE_PICTURE");
		public static readonly int ACTIVE_CAMERA = EventIdProvider.GetNextId("CameraEvent.ACTIVE_CAMERA");

		/// <summary>
		/// Leaves camera null, so handlers of events built this way must work from cameraId alone.
		/// </summary>
		public CameraEvent(int eventId, UniqueCameraId cameraId) : base(eventId)
		{
			_cameraId = cameraId;
		}

		/// <summary>
		/// Supplies both the id and the Camera instance; nothing here checks camera for null.
		/// </summary>
		public CameraEvent(int eventId, UniqueCameraId cameraId, Camera camera) : base(eventId)
		{
			_camera = camera;
			_cameraId = cameraId;
		}

		public Camera camera
		{
			get
			{
				return _camera;
			}
		}

		public UniqueCameraId cameraId
		{
			get
			{
				return _cameraId;
			}
		}
	}
}
