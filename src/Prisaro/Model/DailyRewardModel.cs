/*
 * Holds only the day the daily reward was collected, starting at -1; Destroy and Reset do nothing.
 */
namespace Prisaro.Model {
	using Ownion.Model;
	using Prisaro.Type;
	using Prisaro.Type.Enum;
	using Signal;

	public class DailyRewardModel: IModel {
		#region Properties
		private int _dailyRewardCollectedDay = -1;
		public int dailyRewardCollectedDay {
			get { return _dailyRewardCollectedDay; }
			set { _dailyRewardCollectedDay = value; }
		}
		#endregion

		public void Destroy() {
		}

		public void Reset() {
		}
	}
}
