using Avocadow.AI.Core.Msa;
using Ownion.Service;
using Prisaro.Model;
using Prisaro.Parser;
using Signal;
using UnityEngine;

namespace Prisaro.Service
{
	public class NavigationService : AbstractService
	{
		private NavigationModel _navigationModel;
		private PlayerModel _playerModel;
		private Objective _currentObjective;
		private Signal<float> _pathComputed = new Signal<float>();

		public Signal<float> pathComputed
		{
			get { return _pathComputed; }
		}

		public Agent playerAgent
		{
			get { return _playerModel.agent; }
		}

		public override void Start()
		{
			_navigationModel = GetModel<NavigationModel>();
			_playerModel = GetModel<PlayerModel>();
			_navigationModel.teleportSoftCurrenyCost = GameSettingsParser.GetInt(GameSettingsParser.FIELD_TELEPORT_SOFT_CURRENCY_COST, GetService<LoadAssetService>());
			_navigationModel.objectiveChanged.Bind(ObjectiveChangedHandler);
		}

		private void ObjectiveChangedHandler(Objective objective)
		{
			if (_currentObjective != null)
			{
				_currentObjective.changed.Unbind(ComputePath);
			}
			_currentObjective = objective;
			if (_currentObjective != null)
			{
				_currentObjective.changed.Bind(ComputePath);
				ComputePath(_currentObjective);
			}
		}

		private void ComputePath(Objective objective)
		{
			if ((objective.mask & 12) == 0 || playerAgent == null)
			{
				return;
			}
			objective.smartPath.Clear();
			objective.smartPath.AddRange(objective.destinations);
			float length = 0f;
			Vector3 from = playerAgent.actor.position;
			for (int i = 0; i < objective.smartPath.Count; i++)
			{
				length += Vector3.Distance(from, objective.smartPath[i]);
				from = objective.smartPath[i];
			}
			_pathComputed.Execute(length);
		}

		public override void Destroy()
		{
			_pathComputed.Dispose();
		}
	}
}
