/*
 * Carries map requests: creating, removing and updating markers, initializing the map and map
 * access, freeing the cutscene camera, playing a cutscene and updating the map preview. There are
 * seven constructors, each filling a subset of the read-only fields. Any field a constructor skips
 * keeps its default: ids 0, flags false, null quest and game objects, a Vector3.zero position,
 * white color, the PADDOCK place and the CHALLENGE marker type. A handler should read only the
 * fields set by the constructor matching the id it receives.
 */
namespace Prisaro.Event
{
	using Ownion.Event;

	using UnityEngine;
	using Assets.Source.Type.Enum;
	using Assets.Source.View.Map;
	using QuestTool.Type;

	public class MapEvent : MVCEvent
	{
		public static readonly int CREATE_MARKER = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".CREATE_MARKER");
		public static readonly int REMOVE_MARKER = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".REMOVE_MARKER");
		public static readonly int UPDATE_MARKER = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".UPDATE_MARKER");
		public static readonly int INITIALIZE = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".INITIALIZE");

		public static readonly int INITIALIZE_MAP_ACCESS = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".INITIALIZE_MAP_ACCESS");

		public static readonly int FREE_CUTSCENE_CAMERA = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".FREE_CUTSCENE_CAMERA");

		public static readonly int PLAY_CUTSCENE = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".PLAY_CUTSCENE");

		public static readonly int UPDATE_MAP_PREVIEW = EventIdProvider.GetNextId (typeof(MapEvent).Name + ".UPDATE_MAP_PREVIEW");

		private bool _manualDestructor;
		public bool manualDestructor {
			get { return _manualDestructor; }
		}

		private AbstractQuest _relatedAbstractQuest;
		public AbstractQuest relatedAbstractQuest {
			get { return _relatedAbstractQuest; }
		}

		private int _markerId;
		public int markerId {
			get { return _markerId; }
		}

		private GameObject _marker;
		public GameObject marker {
			get { return _marker; }
		}

		private GameObject _questGO;
		public GameObject questGO {
			get { return _questGO; }
		}

		private Vector3 _worldPosition = Vector3.zero;
		public Vector3 worldPosition {
			get { return _worldPosition; }
		}

		/// <summary>
		/// White is kept unless the color overload is used.
		/// </summary>
		private Color _color = Color.white;
		public Color color {
			get { return _color; }
		}

		private bool _lockCamera;
		public bool lockCamera {
			get { return _lockCamera; }
		}

		private int _cutSceneId;
		public int cutSceneId {
			get { return _cutSceneId; }
		}

		private int _mapId;
		public int mapId {
			get { return _mapId; }
		}

		private int _activityId;
		public int activityId {
			get { return _activityId; }
		}

		/// <summary>
		/// PADDOCK remains the value unless the custom-place constructor supplies another place.
		/// </summary>
		private CustomPlaceEnum _customPlace = CustomPlaceEnum.PADDOCK;
		public CustomPlaceEnum customPlace {
			get { return _customPlace; }
		}

		/// <summary>
		/// CHALLENGE is the fallback. Each constructor taking a marker type, GameObject and world
		/// position overwrites it with the caller's type.
		/// </summary>
		private IconViewEnum _markerType = IconViewEnum.CHALLENGE;
		public IconViewEnum markerType {
			get { return _markerType; }
		}

		/// <summary>
		/// Sets only markerId. Everything else keeps its default.
		/// </summary>
		public MapEvent (int eventId, int markerId) : base (eventId)
		{
			_markerId = markerId;
		}

		/// <summary>
		/// Stores the marker object, its world position and its type, and leaves color white.
		/// </summary>
		public MapEvent (int eventId, int markerId, IconViewEnum markerType, GameObject marker, Vector3 worldPosition) : base (eventId)
		{
			_markerId = markerId;
			_marker = marker;
			_worldPosition = worldPosition;
			_markerType = markerType;
		}

		/// <summary>
		/// Identical to the previous overload except that it also stores a color.
		/// </summary>
		public MapEvent (int eventId, int markerId, IconViewEnum markerType, GameObject marker, Vector3 worldPosition, Color color) : base (eventId)
		{
			_markerId = markerId;
			_marker = marker;
			_worldPosition = worldPosition;
			_markerType = markerType;
			_color = color;
		}

		/// <summary>
		/// Like the basic marker constructor, but it also records a custom place in place of
		/// PADDOCK.
		/// </summary>
		public MapEvent (int eventId, int markerId, CustomPlaceEnum customPlace, IconViewEnum markerType, GameObject marker, Vector3 worldPosition) : base (eventId)
		{
			_markerId = markerId;
			_marker = marker;
			_worldPosition = worldPosition;
			_customPlace = customPlace;
			_markerType = markerType;
		}
		
		/// <summary>
		/// Like the basic marker constructor, but it also links a quest, which stays null in every
		/// other overload.
		/// </summary>
		public MapEvent (int eventId, int markerId, AbstractQuest relatedQuest, IconViewEnum markerType, GameObject marker, Vector3 worldPosition) : base (eventId)
		{
			_relatedAbstractQuest = relatedQuest;
			_markerId = markerId;
			_marker = marker;
			_worldPosition = worldPosition;
			_markerType = markerType;
		}

		/// <summary>
		/// One id and one flag fill two pairs of fields. For example, (eventId, 7, true) sets
		/// markerId and cutSceneId both to 7, and lockCamera and manualDestructor both to true.
		/// </summary>
		public MapEvent (int eventId, int id, bool flag) : base (eventId)
		{
			_markerId = id;
			_cutSceneId = id;
			_lockCamera = flag;
			_manualDestructor = flag;
		}

		/// <summary>
		/// Sets only the map and activity ids, so markerId stays 0. Calls passing two ints and a
		/// bool bind to the previous overload instead, so the third argument's type selects between
		/// the two.
		/// </summary>
		public MapEvent (int eventId, int mapId, int activityId) : base (eventId)
		{
			_mapId = mapId;
			_activityId = activityId;
		}
	}
}
