using System.Collections.Generic;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The activities of a map (one model for each map): the ones the player has seen (visibleActivity, by
	/// activity id) and how many of each grindable type were done; allActivityDoneChanged tells the type of each
	/// one done.
	/// </summary>
	public class ActivityModel : AbstractStateModel
	{
		private List<int> _visibleActivity = new List<int>();
		private Dictionary<int, int> _activityDone = new Dictionary<int, int>();
		private Signal<int> _allActivityDoneChanged = new Signal<int>();

		public List<int> visibleActivity
		{
			get { return _visibleActivity; }
		}

		public Signal<int> allActivityDoneChanged
		{
			get { return _allActivityDoneChanged; }
		}

		/// <summary>How many activities of the type were done.</summary>
		public int GetActivityDone(int activityType)
		{
			int count;
			return _activityDone.TryGetValue(activityType, out count) ? count : 0;
		}

		/// <summary>Counts one more activity of the type done.</summary>
		public void SetActivityDone(int activityType)
		{
			_activityDone[activityType] = GetActivityDone(activityType) + 1;
			_allActivityDoneChanged.Execute(activityType);
		}

		public override void Destroy()
		{
			base.Destroy();
			_allActivityDoneChanged.Dispose();
		}
	}
}
