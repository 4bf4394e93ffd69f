/*
 * Drives the offerwall button. When the models are ready, the translated title is written as one
 * word per line in upper case. A click locks the button and opens the offerwall. When the
 * offerwall closes, a confirmation popup appears, and validating it unlocks the button and clears
 * the popup stack.
 */
using Prisaro.Model;
using Prisaro.Service;
using Ownion.Mediator;
using OwnionLang.Model;
using OwnionLang.Type;
using UIManager;
using UnityEngine.UI;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    //MONO
    public class OfferwallButtonMediator : AbstractMediator
    {
        [UnityEngine.SerializeField]
        [UnityEngine.Header("Shop Offerwall Key")]
        private TranslationTuple _offerwallTuple;
        [UnityEngine.SerializeField]
        private Text _buttonTitleText;

        [UnityEngine.SerializeField]
        private Button _button;

        private VideoRewardedService _videoRewardService;
        private LangModel _langModel;

        private bool _locked = false;

        public OfferwallButtonMediator() : base()
        {
        }

        public override void Initialize()
        {
            _videoRewardService = base.GetService<VideoRewardedService>();
            // WaitModel defers ModelsReady until the language model is available, which the title
            // lookup depends on.
            _langModel = base.WaitModel<LangModel>();
        }

        public override void ModelsReady()
        {
            string text = this._langModel.GetText(this._langModel.LoadFileFromName(this._offerwallTuple.file), this._offerwallTuple.key);

            // Each space becomes a line break: "free gems" becomes "FREE\nGEMS" after ToUpper.
            text = text.Replace(" ", "\n");

            this._buttonTitleText.text = text.ToUpper();
        }

        public void OnClickShowVideo()
        {
            // _locked prevents a second offerwall while one is open; ValidatePopup releases it.
            if (!this._locked)
            {
                this._locked = true;
                this._button.interactable = false;

                _videoRewardService.ShowOfferwall(VideoRewardClosed);
            }
        }

        public void VideoRewardClosed()
        {
            AbstractPopupView APV = PopupManager.instance.PushView((int)PopUpNames.OFFERWALL_CLOSED);
            APV.validateSignal.Bind(ValidatePopup);
        }

        private void ValidatePopup(int a)
        {
            _locked = false;
            _button.interactable = true;

            // Clears the whole popup stack, not just the confirmation popup.
            PopupManager.instance.ClearStack();
        }
    }
}
