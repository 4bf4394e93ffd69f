using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using System;

namespace Prisaro.Controller
{
	public class UpdateDirtyMetricController : AbstractController
	{
		private PlayerMetricModel _playerMetricModel;

		public override void CreationComplete()
		{
			_playerMetricModel = GetModel<PlayerMetricModel>();
		}

		public override void Execute()
		{
			UpdateMetricEvent metricEvent = GetEvent<UpdateMetricEvent>();
			int current = _playerMetricModel.metrics.ContainsKey(metricEvent.metric) ? _playerMetricModel.metrics[metricEvent.metric] : 0;
			int value = evt.id == UpdateMetricEvent.ADD ? current + metricEvent.countDelta : Math.Max(current, metricEvent.countDelta);
			if (value != current)
			{
				_playerMetricModel.metrics[metricEvent.metric] = value;
				if (!_playerMetricModel.dirtyMetrics.Contains(metricEvent.metric))
				{
					_playerMetricModel.dirtyMetrics.Add(metricEvent.metric);
				}
				_playerMetricModel.dirty = true;
			}
			Dispatcher.BroadcastDown(evt);
		}
	}
}
