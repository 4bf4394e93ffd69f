using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Controller
{
	public class InitializeCrossRewardController : AbstractController
	{
		private static readonly string QUEST_ID = "quest_id";
		private static readonly string CODE = "code";
		private static readonly string TIMESTAMP = "timestamp";
		private static readonly string NAME_FILE = "name_file";
		private static readonly string NAME_KEY = "name_key";

		private CrossRewardModel _crossRewardModel;

		public override void CreationComplete()
		{
			_crossRewardModel = GetModel<CrossRewardModel>();
		}

		public override void Execute()
		{
			JSON[] rewards = GetEvent<MVCEvent<JSON[]>>().content;
			for (int i = 0; i < rewards.Length; i++)
			{
				CrossReward crossReward = new CrossReward();
				crossReward.questId = rewards[i].ToInt(QUEST_ID);
				crossReward.code = rewards[i].ToString(CODE);
				crossReward.timetamp = rewards[i].ToInt(TIMESTAMP);
				crossReward.nameTranslationTuple.file = rewards[i].ToString(NAME_FILE);
				crossReward.nameTranslationTuple.key = rewards[i].ToString(NAME_KEY);
				_crossRewardModel.AddCrossReward(crossReward);
			}
		}
	}
}
