using Json.Parser;
using Ownion.Model;
using Prisaro.Service;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class VideoRewardedModel : IModel
	{
		public static readonly string VIDEO_REWARDED_JSON = "JSON/Settings/VideoRewarded";
		private static readonly string DAILY_HARD_CURRENCY_GAIN = "daily_hard_currency_gain";
		private static readonly string SHOP_HARD_CURRENCY_GAIN = "shop_hard_currency_gain";
		private static readonly string SHOP_VIDEO_AVAILABLE_BY_DAY = "shop_video_available_by_day";

		private static int _dailyHardCurrencyGain;
		private static int _shopHardCurrencyGain;
		private static int _shopVideoAvailableByDay;

		private Signal<int> _videoRewardedRequested = new Signal<int>();
		private Signal<bool> _videoRewardAuthorized = new Signal<bool>();
		private Signal<bool> _videoRewardedShowned = new Signal<bool>();
		private Signal<bool> _videoRewardedOpened = new Signal<bool>();
		private Signal<bool> _videoRewardedClosed = new Signal<bool>();
		private Signal<RewardedVideoResponse> _videoRewardGained = new Signal<RewardedVideoResponse>();

		public static void InitVideoRewardedInfo(LoadAssetService loadAssetService)
		{
			JSON settings = new JSON() { serialized = loadAssetService.LoadGameInfoTextAsset(VIDEO_REWARDED_JSON).text };
			loadAssetService.DoneWith(VIDEO_REWARDED_JSON);
			_dailyHardCurrencyGain = settings.ToInt(DAILY_HARD_CURRENCY_GAIN);
			_shopHardCurrencyGain = settings.ToInt(SHOP_HARD_CURRENCY_GAIN);
			_shopVideoAvailableByDay = settings.ToInt(SHOP_VIDEO_AVAILABLE_BY_DAY);
		}

		#region Properties
		public int dailyHardCurrencyGain
		{
			get { return _dailyHardCurrencyGain; }
		}

		public int shopHardCurrencyGain
		{
			get { return _shopHardCurrencyGain; }
		}

		public int shopVideoAvailableByDay
		{
			get { return _shopVideoAvailableByDay; }
		}

		public Signal<int> videoRewardedRequested
		{
			get { return _videoRewardedRequested; }
		}

		public Signal<bool> videoRewardAuthorized
		{
			get { return _videoRewardAuthorized; }
		}

		public Signal<bool> videoRewardedShowned
		{
			get { return _videoRewardedShowned; }
		}

		public Signal<bool> videoRewardedOpened
		{
			get { return _videoRewardedOpened; }
		}

		public Signal<bool> videoRewardedClosed
		{
			get { return _videoRewardedClosed; }
		}

		public Signal<RewardedVideoResponse> videoRewardGained
		{
			get { return _videoRewardGained; }
		}
		#endregion

		public void Reset()
		{
		}

		public void Destroy()
		{
			_videoRewardedRequested.Dispose();
			_videoRewardAuthorized.Dispose();
			_videoRewardedShowned.Dispose();
			_videoRewardedOpened.Dispose();
			_videoRewardedClosed.Dispose();
			_videoRewardGained.Dispose();
		}
	}
}
