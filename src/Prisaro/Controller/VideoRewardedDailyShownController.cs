/*
 * Grants the daily rewarded-video hard currency locally, announces the gain with its amount, then
 * reports the view to the server. The currency is added before the request and no callback is
 * given, so the local balance does not wait on the server.
 */
using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.Service;

namespace Prisaro.Controller
{
	public class VideoRewardedDailyShownController : AbstractController
	{
		private CurrencyModel _currencyModel;
		private UserModel _userModel;
		private VideoRewardedModel _videoRewaredModel;
		private NetworkService _networkService;
		/// <summary>
		/// Sent as the parameter set of every request; nothing here adds to it, so it stays empty.
		/// </summary>
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_videoRewaredModel = GetModel<VideoRewardedModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_currencyModel.AddDeltaToHardCurrency(_videoRewaredModel.dailyHardCurrencyGain, SourceType.REWARDED_VIDEO);
			
			_videoRewaredModel.videoRewardGained.Execute( new RewardedVideoResponse( CurrencyEnum.HARD, _videoRewaredModel.dailyHardCurrencyGain));
			
			_networkService.SendRequest(NetworkRouteName.DAILY_VIDEO_SHOWN, new object[] { _userModel.playerId }, _parameters);
		}

		public override void Reset()
		{
		}
	}
}
