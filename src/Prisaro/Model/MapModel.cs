using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Assets.Source.View.Map;
using Avocadow.AI.Core.Msa;
using Avocadow.Collections;
using Ownion.Model;
using QuestTool.CutScenes;
using QuestTool.Map;
using UnityEngine;

namespace Prisaro.Model
{
	public class MapModel : AbstractStateModel
	{
		private bool _isCompetition;
		private int _sceneId;
		private int _previewSceneId;
		private bool _cutSceneLoaded;
		private List<CutSceneData> _cutSceneRawData = new List<CutSceneData>();
		private Graph<WorldMap> _mapGraph;
		private Dictionary<int, GameObject> _markerIdToMarker = new Dictionary<int, GameObject>();
		private Dictionary<int, IconViewEnum> _markerIdToMarkerType = new Dictionary<int, IconViewEnum>();
		private Dictionary<int, Vector3> _markerIdToWorldPosition = new Dictionary<int, Vector3>();
		private Dictionary<int, Agent> _cutScene = new Dictionary<int, Agent>();
		private Terrain _terrain;
		private static Vector3 _nextLoadingPosition;
		private static Quaternion _nextLoadingRotation = Quaternion.identity;
		private static WorldMap _nextLoadingMap;

		public static readonly Dictionary<MapEnum, string> MAP_NAMES = new Dictionary<MapEnum, string>()
		{
			{ MapEnum.TUTORIAL, "Tutorial" },
			{ MapEnum.COAST, "Coast" }
		};

		public int sceneId
		{
			get { return _sceneId; }
			set { _sceneId = value; }
		}

		public int previewSceneId
		{
			get { return _previewSceneId; }
			set { _previewSceneId = value; }
		}

		public Dictionary<int, Agent> cutScene
		{
			get { return _cutScene; }
		}

		public Graph<WorldMap> mapGraph
		{
			get { return _mapGraph; }
			set { _mapGraph = value; }
		}

		public Dictionary<int, GameObject> markerIdToMarker
		{
			get { return _markerIdToMarker; }
		}

		public Dictionary<int, IconViewEnum> markerIdToMarkerType
		{
			get { return _markerIdToMarkerType; }
		}

		public Dictionary<int, Vector3> markerIdToWorldPosition
		{
			get { return _markerIdToWorldPosition; }
		}

		public GraphNode<WorldMap> GetMapGraphNodeFromSceneId(int sceneId)
		{
			return _mapGraph.SearchNode(node => node.Content.id == sceneId);
		}

		public GraphNode<WorldMap> CurrentMapGraphNode()
		{
			return GetMapGraphNodeFromSceneId(_sceneId);
		}

		public List<CutSceneData> cutSceneRawData
		{
			get { return _cutSceneRawData; }
			set { _cutSceneRawData = value; }
		}

		public Terrain terrain
		{
			get { return _terrain; }
			set { _terrain = value; }
		}

		public bool isCompetition
		{
			get { return _isCompetition; }
			set { _isCompetition = value; }
		}

		public bool IsCurrentMapACompetition()
		{
			return _isCompetition;
		}

		public override void Reset()
		{
		}

		public bool cutSceneLoaded
		{
			get { return _cutSceneLoaded; }
			set { _cutSceneLoaded = value; }
		}

		public void ForceNextLoadingLocation(Vector3 position, Quaternion rotation)
		{
			_nextLoadingPosition = position;
			_nextLoadingRotation = rotation;
		}

		public void ForceNextLoadingMap(WorldMap map)
		{
			_nextLoadingMap = map;
		}

		public Vector3 nextLoadingPosition
		{
			get { return _nextLoadingPosition; }
		}

		public Quaternion nextLoadingRotation
		{
			get { return _nextLoadingRotation; }
		}

		public WorldMap nextLoadingMap
		{
			get { return _nextLoadingMap; }
		}
	}
}
