using Json.Parser;
using Ownion.Controller;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SynchronizeQuestDataController : AbstractController
	{
		private static readonly string ID = "id";
		private static readonly string SCORE = "score";
		private static readonly string LAST_PLAY = "last_play";
		private static readonly string MAP = "map";
		private static readonly string ACTIVITIES = "activities";

		public override void Execute()
		{
			int map = (int)GetEvent<QuestEvent>().map;
			SharedQuestDataModel sharedQuestModel = GetModel<SharedQuestDataModel>();
			QuestModel questModel = GetDuplicate<QuestModel>(map);
			ActivityModel activityModel = GetDuplicate<ActivityModel>(map);
			foreach (JSON challenge in sharedQuestModel.challenges)
			{
				AbstractChallenge loaded;
				if (questModel.challengeIdToChallenge.TryGetValue(challenge.ToInt(ID), out loaded))
				{
					loaded.currentBestScore = challenge.ToInt(SCORE);
					loaded.lastPlay = challenge.ToInt(LAST_PLAY);
				}
			}
			foreach (JSON activities in sharedQuestModel.visibleActivities)
			{
				foreach (int activity in activities.ToArray<int>(ACTIVITIES))
				{
					if (activities.ToInt(MAP) == map && !activityModel.visibleActivity.Contains(activity))
					{
						activityModel.visibleActivity.Add(activity);
					}
				}
			}
			activityModel.state = ModelState.READY;
		}
	}
}
