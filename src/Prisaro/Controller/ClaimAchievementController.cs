using Assets.Source.Type;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class ClaimAchievementController : AbstractController
	{
		private static readonly string ACHIEVEMENT_LEVEL = "level";

		private AchievementModel _achievementModel;
		private CurrencyModel _currencyModel;
		private UserModel _userModel;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_achievementModel = GetModel<AchievementModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			Achievement achievement = GetEvent<MVCEvent<Achievement>>().content;
			byte level;
			_achievementModel.achievementToCurrentLevel[achievement.id] = _achievementModel.achievementToCurrentLevel.TryGetValue(achievement.id, out level) ? (byte)(level + 1) : (byte)0;
			_networkService.SendRequest(NetworkRouteName.PLAYER_ACHIEVEMENT_CLAIM, new object[] { _userModel.playerId, achievement.id }, AchievementClaimedHandler, null, string.Empty);
		}

		private void AchievementClaimedHandler(JSON json)
		{
			_achievementModel.achievementToCurrentLevel[json.ToInt(AchievementModel.ACHIEVEMENT_ID)] = (byte)json.ToInt(ACHIEVEMENT_LEVEL);
			if (_achievementModel.achievementToClaim > 0)
			{
				_achievementModel.achievementToClaim--;
			}
			_currencyModel.SetHardCurrency(json.ToInt(CurrencyModel.HARD_CURRENCY), SourceType.ACHIEVEMENT);
		}
	}
}
