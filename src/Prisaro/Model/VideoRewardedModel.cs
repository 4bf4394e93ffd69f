using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The rewarded videos: the hard currency a daily and a shop video give and how many shop videos a day a
	/// player may watch (game settings, the same for every context), and the signals of a video's course:
	/// asked for (of a RewardedVideoEnum type), authorized or not, shown, opened, closed, reward gained.
	/// </summary>
	public class VideoRewardedModel : IModel
	{
		private static int _dailyHardCurrencyGain;
		private static int _shopHardCurrencyGain;
		private static int _shopVideoAvailableByDay;

		private Signal<int> _videoRewardedRequested = new Signal<int>();
		private Signal<bool> _videoRewardAuthorized = new Signal<bool>();
		private Signal<bool> _videoRewardedShowned = new Signal<bool>();
		private Signal<bool> _videoRewardedOpened = new Signal<bool>();
		private Signal<bool> _videoRewardedClosed = new Signal<bool>();
		private Signal<RewardedVideoResponse> _videoRewardGained = new Signal<RewardedVideoResponse>();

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

		/// <summary>A video was asked for; the value is its RewardedVideoEnum type.</summary>
		public Signal<int> videoRewardedRequested
		{
			get { return _videoRewardedRequested; }
		}

		/// <summary>Whether a shop video is left today for the player.</summary>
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
