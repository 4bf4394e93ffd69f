using Assets.Source.Type;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Parser;
using UnityEngine;

namespace Prisaro.Controller
{
	/// <summary>
	/// Reads the trophies of the game and counts the trophy points that the player's metrics have won.
	/// </summary>
	public class InitializeTrophyController : AbstractController
	{
		private static readonly string TROPHIES = "trophies";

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
				JSON json = new JSON() { serialized = Resources.Load<TextAsset>(TrophyModel.TROPHY_JSON).text };
				foreach (JSON serializedTrophy in json.ToArray<JSON>(TROPHIES))
				{
					_trophyModel.trophies.Add(TrophyParser.Parse(serializedTrophy));
				}
			}
			int trophyCurrency = 0;
			foreach (Trophy trophy in _trophyModel.trophies)
			{
				if (_playerMetricModel.metrics.ContainsKey(trophy.metric) && _playerMetricModel.metrics[trophy.metric] >= trophy.actionCount)
				{
					trophyCurrency += trophy.value;
				}
			}
			_trophyModel.trophyCurrency = trophyCurrency;
		}
	}
}
