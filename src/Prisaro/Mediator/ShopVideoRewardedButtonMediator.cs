/*
 * Runs the shop's rewarded-video button through a dispatched request and model signals. A click
 * checks coarse location permission, then locks the button and dispatches DEMAND_VIDEO_REWARD. The
 * video model's authorization signal decides the next step: when authorized, a loading popup is
 * pushed and the video is shown; otherwise a locked popup is pushed. When the model reports a
 * gain, the loading popup is popped and a gain popup is shown with the hard-currency amount.
 * Cancelling the loading popup or validating either result popup unlocks the button.
 */
using UnityEngine.UI;
using Ownion.Mediator;
using UIManager;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Event;
using Ownion.Event;
using System;
using Prisaro.Type;
using OwnionLang.Model;
using OwnionLang.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    //MONO
    public class ShopVideoRewardedButtonMediator : AbstractMediator
    {
        [UnityEngine.SerializeField]
        private Button _button;

        [UnityEngine.Header("Video Reward Gemms Gain")]
        [UnityEngine.SerializeField]
        private TranslationTuple _gemmsGainTranlsation;

        private VideoRewardedService _videoRewardService;
        private VideoRewardedModel _videoRewardModel;
        private LangModel _langModel;
        private AndroidPermissionService _androidPermissionService;

        /// <summary>
        /// True from the demand until a popup is cancelled or validated; clicks are ignored
        /// meanwhile.
        /// </summary>
        private bool _locked = false;

        /// <summary>
        /// Name of the text element in the gain popup that receives the reward message.
        /// </summary>
        private static readonly string REWARD_GAIN_CONTENT_TEXT_NAME = "ContentText";
        /// <summary>
        /// Placeholder in the translated gain message that is replaced with the hard-currency
        /// amount.
        /// </summary>
        private static readonly string NUMBER_TRANSLATION_VAR = "{:number}";

        public ShopVideoRewardedButtonMediator() : base()
        {
        }

        public override void Initialize()
        {
            _videoRewardService = base.GetService<VideoRewardedService>();
            _videoRewardModel = base.GetModel<VideoRewardedModel>();
            _langModel = base.WaitModel<LangModel>();
            _androidPermissionService = base.GetService<AndroidPermissionService>();

            // These handlers are bound on the shared model, so they react to each authorization or
            // gain it raises.
            _videoRewardModel.videoRewardAuthorized.Bind(VideoRewardedAuthorizedHandler);
            _videoRewardModel.videoRewardGained.Bind(VideoRewardedGainedHandler);
        }

        public void OnClickShowVideo()
        {
            if (!this._locked)
            {
                this._androidPermissionService.CheckPermission(DemandVideoReward, AndroidPermissionService.AndroidPermission.ACCESS_COARSE_LOCATION);
            }
        }

        /// <summary>
        /// The permission result is ignored; the demand is sent in every case.
        /// </summary>
        private void DemandVideoReward(bool a)
        {
            _locked = true;
            _button.interactable = false;
            base.Dispatcher.Dispatch(new VideoRewardedEvent(VideoRewardedEvent.DEMAND_VIDEO_REWARD));
        }
        
        private void VideoRewardedAuthorizedHandler(bool authorized)
        {
            if(authorized)
            {
                AbstractPopupView APV = PopupManager.instance.PushView((int)PopUpNames.VIDEO_REWARDED_LOADED);
                // Cancelling the loading popup aborts the video and unlocks the button.
                APV.cancelSignal.Bind(CancelVideoRewardedLoadedPopupHandler);

                this._videoRewardService.ShowVideoRewarded(VideoRewardClosed, RewardedVideoEnum.SHOP);
            } else
            {
                AbstractPopupView APV = PopupManager.instance.PushView((int)PopUpNames.VIDEO_REWARD_LOCKED);
                // Validating the locked popup pops it and unlocks the button.
                APV.validateSignal.Bind(ValidatePopup);
            }
        }

        private void CancelVideoRewardedLoadedPopupHandler(int a)
        {
            this._locked = false;
            this._button.interactable = true;
            this._videoRewardService.CancelShowVideoRewarded();
            PopupManager.instance.PopView();
        }

        /// <summary>
        /// Dispatches SHOP_VIDEO_SHOWN whatever isGainSomething is; the reward popup is driven by
        /// the model's gain signal instead.
        /// </summary>
        public void VideoRewardClosed(Boolean isGainSomething)
        {
            base.Dispatcher.Dispatch(new VideoRewardedEvent(VideoRewardedEvent.SHOP_VIDEO_SHOWN));
        }

        private void VideoRewardedGainedHandler(RewardedVideoResponse response)
        {
            // Pops the top view, expected to be the loading popup pushed in the authorized branch,
            // before pushing the gain popup.
            PopupManager.instance.PopView();

            AbstractPopupView APV = PopupManager.instance.PushView((int)PopUpNames.VIDEO_REWARD_GAIN);
            string text = this._langModel.GetText(this._langModel.LoadFileFromName(_gemmsGainTranlsation.file), _gemmsGainTranlsation.key);
            // For example, with shopHardCurrencyGain 20, "{:number}" in the message becomes "20".
            text = text.Replace(NUMBER_TRANSLATION_VAR, this._videoRewardModel.shopHardCurrencyGain.ToString());

            APV.UpdateText(REWARD_GAIN_CONTENT_TEXT_NAME, text);

            APV.validateSignal.Bind(ValidatePopup);
        }
        
        private void ValidatePopup(int a)
        {
            PopupManager.instance.PopView();

            this._locked = false;
            this._button.interactable = true;
        }
    }
}
