using System.Collections.Generic;
using Prisaro.Type.Enum;

namespace Prisaro.Interface
{
	public interface IPlayerMetricModel
	{
		Dictionary<MetricEnum, int> metrics { get; }
	}
}
