/*
 * Grants the shop rewarded-video hard currency locally, counts the view on UserModel, announces
 * the gain and reports the view to the server without a callback.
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
	internal class VideoRewardedShopShownController : AbstractController
	{
		private CurrencyModel _currencyModel;
		private UserModel _userModel;
		private VideoRewardedModel _videoRewaredModel;
		private NetworkService _networkService;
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
			_currencyModel.AddDeltaToHardCurrency(_videoRewaredModel.shopHardCurrencyGain, SourceType.REWARDED_VIDEO);
			// This is the count VideoRewardedDemandController compares with the daily limit, so
			// each shop reward uses up one of the day's views; the daily reward path does not
			// increment it.
			_userModel.videoRewardedShown++;
			
			_videoRewaredModel.videoRewardGained.Execute( new RewardedVideoResponse( CurrencyEnum.HARD, _videoRewaredModel.shopHardCurrencyGain));
			
			_networkService.SendRequest(NetworkRouteName.SHOP_VIDEO_SHOWN, new object[] { _userModel.playerId }, _parameters);
		}

		public override void Reset()
		{
		}
	}
}
