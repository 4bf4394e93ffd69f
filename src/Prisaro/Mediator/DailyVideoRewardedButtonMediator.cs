/*
 * Shows the daily rewarded video from a button. A click first asks for coarse location permission.
 * The permission callback then locks and disables the button and starts the video. When the video
 * closes, a DAILY_VIDEO_SHOWN event is dispatched.
 */
using UnityEngine.UI;
using Ownion.Mediator;
using UIManager;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Event;
using Ownion.Event;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    //MONO
    public class DailyVideoRewardedButtonMediator : AbstractMediator
    {
        [UnityEngine.SerializeField]
        private Button _button;

        private VideoRewardedService _videoRewardService;
        private AndroidPermissionService _androidPermissionService;

        /// <summary>
        /// Set when the video is requested; nothing in this class clears it, so later clicks are
        /// ignored.
        /// </summary>
        private bool _locked = false;

        public DailyVideoRewardedButtonMediator() : base()
        {
        }

        public override void Initialize()
        {
            this._videoRewardService = base.GetService<VideoRewardedService>();
            this._androidPermissionService = base.GetService<AndroidPermissionService>();
        }

        public void OnClickShowVideo()
        {
            if (!this._locked)
            {
                this._androidPermissionService.CheckPermission(this.ShowVideoRewarded, AndroidPermissionService.AndroidPermission.ACCESS_COARSE_LOCATION);
            }
        }

        /// <summary>
        /// Runs whatever the permission result is, because the boolean argument is not read.
        /// </summary>
        private void ShowVideoRewarded(bool a)
        {
            this._locked = true;
            this._button.interactable = false;
            this._videoRewardService.ShowVideoRewarded(VideoRewardClosed, RewardedVideoEnum.DAILY_REWARD);
        }

        public void VideoRewardClosed(bool a)
        {
            base.Dispatcher.Dispatch(new VideoRewardedEvent(VideoRewardedEvent.DAILY_VIDEO_SHOWN));
        }
    }
}
