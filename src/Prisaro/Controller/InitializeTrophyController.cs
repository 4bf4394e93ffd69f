using Assets.Source.Parser;
using Assets.Source.Type;
using Ownion.Controller;
using Prisaro.Model;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializeTrophyController : AbstractController
	{
		private TrophyModel _trophyModel;
		private PlayerMetricModel _playerMetricModel;

		public override void CreationComplete()
		{
			_trophyModel = GetModel<TrophyModel>();
			_playerMetricModel = GetModel<PlayerMetricModel>();
		}

		public override void Execute()
		{
			if (_trophyModel.trophies.Count == 0)
			{
				_trophyModel.trophies.AddRange(new TrophyParser().Parse(Resources.Load<TextAsset>(TrophyModel.TROPHY_JSON).text));
			}
			float trophyCurrency = 0f;
			foreach (Trophy trophy in _trophyModel.trophies)
			{
				if (_playerMetricModel.metrics.ContainsKey(trophy.metric) && _playerMetricModel.metrics[trophy.metric] >= trophy.actionCount)
				{
					trophyCurrency += trophy.value;
				}
			}
			_trophyModel.trophyCurrency = (int)trophyCurrency;
		}
	}
}
