using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class InitializeMetricController : AbstractController
	{
		private static readonly string METRIC = "metric";
		private static readonly string COUNT = "count";

		private PlayerMetricModel _playerMetricModel;

		public override void CreationComplete()
		{
			_playerMetricModel = GetModel<PlayerMetricModel>();
		}

		public override void Execute()
		{
			Dictionary<MetricEnum, int> metrics = evt.id == MetricEvent.RECEIVE_VISITING_JSON ? GetModel<VisitingPaddockModel>().metrics : _playerMetricModel.metrics;
			metrics.Clear();
			foreach (JSON metric in GetEvent<MetricEvent>().metricJson)
			{
				metrics[(MetricEnum)metric.ToInt(METRIC)] = metric.ToInt(COUNT);
			}
			_playerMetricModel.state = ModelState.READY;
		}
	}
}
