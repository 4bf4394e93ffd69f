using System;
using Ownion.Service;
using Prisaro.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
	public class VideoRewardedService : AbstractService
	{
		private VideoRewardedModel _videoRewardedModel;

		public override void Start()
		{
			ChangeUpdateMode(ServiceUpdateMode.NEVER);
			_videoRewardedModel = GetModel<VideoRewardedModel>();
		}

		public void ShowVideoRewarded(Action<bool> onClosed, RewardedVideoEnum type)
		{
			_videoRewardedModel.videoRewardedRequested.Execute((int)type);
			VideoAds.ShowRewardedVideo(type.ToString(), watched =>
			{
				_videoRewardedModel.videoRewardedClosed.Execute(true);
				onClosed(watched);
			});
		}

		public void ShowOfferwall(Action onClosed)
		{
			VideoAds.ShowOfferwall(onClosed);
		}

		public void CancelShowVideoRewarded()
		{
			VideoAds.CancelRewardedVideo();
		}
	}
}
