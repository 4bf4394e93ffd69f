/*
 * Answers whether a shop rewarded video may be shown: it is allowed while the number of videos
 * shown today is below the daily limit. For example, 2 shown with a limit of 3 gives true, and 3
 * shown gives false.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class VideoRewardedDemandController : AbstractController
	{
		private UserModel _userModel;
		private VideoRewardedModel _videoRewardModel;
		
		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_videoRewardModel = GetModel<VideoRewardedModel>();
		}

		public override void Execute()
		{
			bool videoRewardAvailableToday = _userModel.videoRewardedShown < _videoRewardModel.shopVideoAvailableByDay;
			
			_videoRewardModel.videoRewardAuthorized.Execute( videoRewardAvailableToday );
		}

		public override void Reset()
		{
		}
	}
}
