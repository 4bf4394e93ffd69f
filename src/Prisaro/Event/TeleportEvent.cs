/*
 * Carries teleport requests: initializing, setting a destination, teleporting to it or to a
 * position, and looking at a point. There are five constructors. The quest and custom-place forms
 * carry a real position, a separate teleport position, a rotation, a target scene and a stamp. The
 * short forms carry a position, optionally with an orientation and a forceHeightPosition flag.
 * Only position and teleportPosition have public setters, so a handler may adjust those two on the
 * received instance.
 */
namespace Prisaro.Event
{
	using Ownion.Event;
	using UnityEngine;
	using Assets.Source.Type.Enum;
	using QuestTool.Type;

	public class TeleportEvent : MVCEvent
	{
		public static readonly int INITIALIZE = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".ADD_OBJECTIVE");
		public static readonly int SET_DESTINATION = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".ADD_OBJECTIVE");
		public static readonly int TELEPORT_TO_DESTINATION = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".REMOVE_OBJECTIVE");
		public static readonly int TELEPORT_TO_POSITION = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".TELEPORT_TO_POSITION");
		public static readonly int LOOK_AT = EventIdProvider.GetNextId (typeof(NavigationEvent).Name + ".LOOK_AT");
		
		private AbstractQuest _abstractQuest;
		public AbstractQuest abstractQuest {
			get {
				return _abstractQuest;
			}
		}

		/// <summary>
		/// Filled by the realPosition parameter in the destination constructors, and by the only
		/// position argument in the short forms.
		/// </summary>
		private Vector3 _position;
		public Vector3 position {
			get {
				return _position;
			}
			set {
				_position = value;
			}
		}

		private Vector3 _teleportPosition;
		public Vector3 teleportPosition {
			get {
				return _teleportPosition;
			}
			set {
				_teleportPosition = value;
			}
		}

		/// <summary>
		/// Has no initializer. It stays the default Quaternion, all zeros rather than identity,
		/// unless a constructor taking a rotation sets it.
		/// </summary>
		private Quaternion _teleportRotation;
		public Quaternion teleportRotation {
			get {
				return _teleportRotation;
			}
		}

		/// <summary>
		/// NONE unless the custom-place constructor supplies a place. It is read through the
		/// custoPlace property.
		/// </summary>
		private CustomPlaceEnum _customPlace = CustomPlaceEnum.NONE;
		public CustomPlaceEnum custoPlace {
			get {
				return _customPlace;
			}
		}

		private MapEnum _sceneId;
		public MapEnum sceneId {
			get {
				return _sceneId;
			}
		}

		private int _stamp;
		public int stamp {
			get {
				return _stamp;
			}
		}
		
		private bool _forceHeightPosition;
		public bool forceHeightPosition {
			get {
				return _forceHeightPosition;
			}
		}

		/// <summary>
		/// Sets nothing. Every field keeps its default.
		/// </summary>
		public TeleportEvent (int id) : base (id)
		{
		}

		/// <summary>
		/// Leaves customPlace at NONE. The custom-place overload instead leaves abstractQuest null.
		/// </summary>
		public TeleportEvent (int id, AbstractQuest abstractQuest, Vector3 realPosition, Vector3 teleportPosition, Quaternion rotation, MapEnum sceneId, int stamp) : base (id)
		{
			_abstractQuest = abstractQuest;
			_sceneId = sceneId;
			_position = realPosition;
			_teleportPosition = teleportPosition;
			_teleportRotation = rotation;
			_stamp = stamp;
		}

		public TeleportEvent (int id, CustomPlaceEnum customPlace, Vector3 realPosition, Vector3 teleportPosition, Quaternion rotation, MapEnum sceneId, int stamp) : base (id)
		{
			_customPlace = customPlace;
			_position = realPosition;
			_teleportPosition = teleportPosition;
			_teleportRotation = rotation;
			_sceneId = sceneId;
			_stamp = stamp;
		}
		
		/// <summary>
		/// Sets only position. sceneId keeps its default, and stamp and forceHeightPosition stay 0
		/// and false.
		/// </summary>
		public TeleportEvent (int id, Vector3 position) : base (id)
		{
			_position = position;
		}
		
		/// <summary>
		/// The orientation is stored in teleportRotation. This is the only constructor that can set
		/// forceHeightPosition, which defaults to false.
		/// </summary>
		public TeleportEvent (int id, Vector3 position, Quaternion orientation, bool forceHeightPosition = false) : base (id)
		{
			_position = position;
			_teleportRotation = orientation;
			_forceHeightPosition = forceHeightPosition;
		}
	}
}
