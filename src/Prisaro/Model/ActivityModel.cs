using System.Collections.Generic;
using Ownion.Model;
using Signal;

namespace Prisaro.Model
{
	public class ActivityModel : AbstractStateModel
	{
		private List<int> _visibleActivity = new List<int>();
		private Dictionary<int, int> _activityDone = new Dictionary<int, int>();
		private Signal<int> _allActivityDoneChanged = new Signal<int>();

		public ActivityModel()
		{
			state = ModelState.NOT_READY;
		}

		public List<int> visibleActivity
		{
			get { return _visibleActivity; }
		}

		public Signal<int> allActivityDoneChanged
		{
			get { return _allActivityDoneChanged; }
		}

		public int GetActivityDone(int activityType)
		{
			int count;
			return _activityDone.TryGetValue(activityType, out count) ? count : 0;
		}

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
