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
			bool visiting = evt.id == MetricEvent.RECEIVE_VISITING_JSON;
			Dictionary<MetricEnum, int> metrics = visiting ? GetModel<VisitingPaddockModel>().metrics : _playerMetricModel.metrics;
			// The player's metrics counted since the last save are newer than the server's.
			List<MetricEnum> unsaved = visiting ? new List<MetricEnum>() : _playerMetricModel.dirtyMetrics;
			foreach (MetricEnum metric in new List<MetricEnum>(metrics.Keys))
			{
				if (!unsaved.Contains(metric))
				{
					metrics.Remove(metric);
				}
			}
			foreach (JSON metric in GetEvent<MetricEvent>().metricJson)
			{
				MetricEnum id = (MetricEnum)metric.ToInt(METRIC);
				if (!unsaved.Contains(id))
				{
					metrics[id] = metric.ToInt(COUNT);
				}
			}
			_playerMetricModel.state = ModelState.INITIALIZED;
		}
	}
}
