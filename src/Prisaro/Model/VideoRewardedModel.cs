using Ownion.Model;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	/// <summary>
	/// The rewarded videos: a video asked for (with the kind of button), shown, opened and closed, and the reward
	/// it gave.
	/// </summary>
	public class VideoRewardedModel : IModel
	{
		private Signal<int> _videoRewardedRequested = new Signal<int>();
		private Signal<bool> _videoRewardedShowned = new Signal<bool>();
		private Signal<bool> _videoRewardedOpened = new Signal<bool>();
		private Signal<bool> _videoRewardedClosed = new Signal<bool>();
		private Signal<RewardedVideoResponse> _videoRewardGained = new Signal<RewardedVideoResponse>();

		public Signal<int> videoRewardedRequested
		{
			get { return _videoRewardedRequested; }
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

		public void Reset()
		{
		}

		public void Destroy()
		{
			_videoRewardedRequested.Dispose();
			_videoRewardedShowned.Dispose();
			_videoRewardedOpened.Dispose();
			_videoRewardedClosed.Dispose();
			_videoRewardGained.Dispose();
		}
	}
}
