using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Interface;
using Prisaro.Type.Enum;
using Signal;

namespace Prisaro.Model
{
	public class PlayerMetricModel : AbstractStateModel, IPlayerDataModel, IPlayerMetricModel
	{
		private Dictionary<MetricEnum, int> _metrics = new Dictionary<MetricEnum, int>();
		private List<MetricEnum> _dirtyMetrics = new List<MetricEnum>();
		private bool _dirty;
		private Signal<bool> _dirtyChanged = new Signal<bool>();

		public Dictionary<MetricEnum, int> metrics
		{
			get { return _metrics; }
		}

		public List<MetricEnum> dirtyMetrics
		{
			get { return _dirtyMetrics; }
		}

		public bool dirty
		{
			get { return _dirty; }
			set
			{
				if (_dirty != value)
				{
					_dirty = value;
					_dirtyChanged.Execute(value);
				}
			}
		}

		public Signal<bool> dirtyChanged
		{
			get { return _dirtyChanged; }
		}

		public void ResetGameData()
		{
			_metrics.Clear();
			_dirtyMetrics.Clear();
			_dirty = false;
			state = ModelState.NOT_INITIALIZED;
		}
	}
}
