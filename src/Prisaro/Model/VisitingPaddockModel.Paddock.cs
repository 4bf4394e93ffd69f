using System.Collections.Generic;
using Prisaro.Interface;
using Prisaro.Type.Enum;

namespace Prisaro.Model
{
	public partial class VisitingPaddockModel : IPlayerMetricModel
	{
		private Dictionary<MetricEnum, int> _metrics = new Dictionary<MetricEnum, int>();
		private Dictionary<uint, Dictionary<ItemSubCategoryType, uint>> _equippedItems = new Dictionary<uint, Dictionary<ItemSubCategoryType, uint>>();

		public Dictionary<MetricEnum, int> metrics
		{
			get { return _metrics; }
		}

		public Dictionary<uint, Dictionary<ItemSubCategoryType, uint>> equippedItems
		{
			get { return _equippedItems; }
		}

		public void SetCurrentHorseById(uint horseId)
		{
			currentPaddockHorseId = horseId;
		}
	}
}
