using QuestTool.CutScenes;
using UnityEngine;
using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Avocadow.AI.Core.Msa;
using Ownion.Model;

namespace Prisaro.Model
{
	public class MapModel : AbstractStateModel
	{
		private bool _isCompetition;
		private int _sceneId;
		private int _previewSceneId;
		private bool _cutSceneLoaded;
		private List<CutSceneData> _cutSceneRawData = new List<CutSceneData>();
		private Dictionary<int, GameObject> _markerIdToMarker = new Dictionary<int, GameObject>();
		private Dictionary<int, Agent> _cutScene = new Dictionary<int, Agent>();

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

		public Dictionary<int, GameObject> markerIdToMarker
		{
			get { return _markerIdToMarker; }
		}

		public bool cutSceneLoaded
		{
			get { return _cutSceneLoaded; }
			set { _cutSceneLoaded = value; }
		}

		public List<CutSceneData> cutSceneRawData
		{
			get { return _cutSceneRawData; }
			set { _cutSceneRawData = value; }
		}
	}
}
