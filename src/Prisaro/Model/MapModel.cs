using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Avocadow.AI.Core.Msa;
using Ownion.Model;
using UnityEngine;

namespace Prisaro.Model
{
	public class MapModel : IModel
	{
		private bool _isCompetition;
		private int _sceneId;
		private Dictionary<int, Agent> _cutScene = new Dictionary<int, Agent>();
		private Terrain _terrain;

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

		public Dictionary<int, Agent> cutScene
		{
			get { return _cutScene; }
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

		public void Reset()
		{
		}

		public void Destroy()
		{
		}
	}
}
