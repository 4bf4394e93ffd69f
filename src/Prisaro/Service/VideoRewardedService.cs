using System;
using Ownion.Service;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	/// <summary>
	/// The game's wrapper of the ad SDK's rewarded videos and offerwall. No ad SDK is in this build: a video asked
	/// for is told to the model, and none is ever shown, so the close callbacks are never called (the buttons
	/// give their reward in them, whatever they are told).
	/// </summary>
	public class VideoRewardedService : AbstractService
	{
		private VideoRewardedModel _videoRewardedModel;

		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
			_videoRewardedModel = GetModel<VideoRewardedModel>();
		}

		/// <summary>Asks for a rewarded video of the type; onClosed would be called when it closes, with whether it gave something.</summary>
		public void ShowVideoRewarded(Action<bool> onClosed, RewardedVideoEnum type)
		{
			_videoRewardedModel.videoRewardedRequested.Execute((int)type);
		}

		/// <summary>Would open the offerwall; onClosed would be called when it closes.</summary>
		public void ShowOfferwall(Action onClosed)
		{
		}

		/// <summary>Gives up the video asked for.</summary>
		public void CancelShowVideoRewarded()
		{
		}
	}
}
