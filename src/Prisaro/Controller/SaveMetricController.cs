using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using System.Collections.Generic;

namespace Prisaro.Controller
{
	public class SaveMetricController : AbstractController
	{
		private NetworkService _networkService;
		private UserModel _userModel;
		private PlayerMetricModel _playerMetricModel;

		public override void CreationComplete()
		{
			_networkService = GetService<NetworkService>();
			_userModel = GetModel<UserModel>();
			_playerMetricModel = GetModel<PlayerMetricModel>();
		}

		public override void Execute()
		{
			if (!_playerMetricModel.dirty)
			{
				return;
			}
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			foreach (MetricEnum metric in _playerMetricModel.dirtyMetrics)
			{
				parameters[((int)metric).ToString()] = _playerMetricModel.metrics[metric].ToString();
			}
			_playerMetricModel.dirtyMetrics.Clear();
			_playerMetricModel.dirty = false;
			_networkService.SendRequest(NetworkRouteName.PLAYER_METRICS_UPDATE, new object[] { _userModel.playerId }, parameters);
		}
	}
}
