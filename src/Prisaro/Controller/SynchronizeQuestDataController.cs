using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class SynchronizeQuestDataController : AbstractController
	{
		public override void Execute()
		{
			object[] parameters = new object[] { GetModel<UserModel>().playerId, (int)GetEvent<QuestEvent>().map };
			GetService<NetworkService>().SendRequest(NetworkRouteName.PLAYER_MAP, parameters, MapSynchronizedHandler);
		}

		private void MapSynchronizedHandler(JSON json)
		{
			ActivityModel activityModel = GetDuplicate<ActivityModel>(json.ToInt("map"));
			QuestModel questModel = GetDuplicate<QuestModel>(json.ToInt("map"));
			foreach (JSON challenge in GetModel<SharedQuestDataModel>().challenges)
			{
				AbstractChallenge loaded;
				if (questModel.challengeIdToChallenge.TryGetValue(challenge.ToInt("id"), out loaded))
				{
					loaded.currentBestScore = challenge.ToInt("score");
					loaded.lastPlay = challenge.ToInt("last_play");
				}
			}
			foreach (int activity in json.ToArray<int>("activities"))
			{
				if (!activityModel.visibleActivity.Contains(activity))
				{
					activityModel.visibleActivity.Add(activity);
				}
			}
			activityModel.state = ModelState.READY;
		}
	}
}
