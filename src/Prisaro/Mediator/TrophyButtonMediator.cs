/*
 * Opens and manages the trophy popup. A click pushes the popup and requests world scores for the
 * trophy leaderboard. The scores are for the local player in the main context, or for the visited
 * player elsewhere. A gift-released signal reopens the popup if it is hidden. When the duplicated
 * items service selects a gift, the popup is forced onto its leaderboard panel with both tab
 * toggles locked. Closing the popup pops it, resets scores and notifies the service.
 */
using UnityEngine.UI;
using Ownion.Mediator;
using UIManager;
using Prisaro.Model;
using Prisaro.View;
using Prisaro.Event;
using Prisaro.Context;
using Prisaro.Service;
using Ownion.Context;
using Ownion.Event;
using Prisaro.Model.Module.Reward;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    //Mono
    public class TrophyButtonMediator : AbstractMediator
    {
        //Model
        private UserModel _userModel;
        /// <summary>
        /// Its sendGiftReleased signal is used to reopen the trophy popup.
        /// </summary>
        private GiftBoxModel _giftBoxModel;

        //Service
        private DuplicatedItemsService _duplicatedItemService;
        /// <summary>
        /// Supplies the trophy leaderboard key for score requests.
        /// </summary>
        private LeaderboardModel _leaderboardModel;

        public TrophyButtonMediator() : base()
        {
        }

        public override void Initialize()
        {
            _userModel = base.GetModel<UserModel>();
            _giftBoxModel = base.GetModel<GiftBoxModel>();
            _leaderboardModel = base.GetModel<LeaderboardModel>();
            _duplicatedItemService = base.GetService<DuplicatedItemsService>();
            // Bound for this mediator's whole lifetime and released in Destroy.
            _duplicatedItemService.giftSelected.Bind(OpenTrophyLeaderboardForDuplicateItem);
        }

        public override void ModelsReady()
        {

        }

        public void OnClick()
        {
            OpenTrophyPopup();
        }

        private void OpenTrophyPopup()
        {
            TrophyPopup tPopup = (TrophyPopup)PopupManager.instance.PushView((int)PopUpNames.TROPHY);
            // The HasCallback guards stop reopenings from stacking duplicate handlers on the
            // reused popup and model signals.
            if (!tPopup.cancelSignal.HasCallback(CancelPopupHandler))
            {
                tPopup.cancelSignal.Bind(CancelPopupHandler);
            }

            // Outside the main context, the visited paddock model supplies the player id; it must
            // exist there.
            if (ContextHandler.GetInstance().CurrentContext is MainContext)
            {
                base.Dispatcher.Dispatch(new GetScoresEvent(GetScoresEvent.WORLD_SCORE, this._leaderboardModel.GetTrophyLeaderboardKey(), this._userModel.playerId));
            }
            else
            {
                base.Dispatcher.Dispatch(new GetScoresEvent(GetScoresEvent.WORLD_SCORE, this._leaderboardModel.GetTrophyLeaderboardKey(), base.GetModel<VisitingPaddockModel>().playerId));
            }

            if (!_giftBoxModel.sendGiftReleased.HasCallback(ReOpenTrophyPopup))
            {
                _giftBoxModel.sendGiftReleased.Bind(ReOpenTrophyPopup);
            }
        }

        private void ReOpenTrophyPopup(bool showLeaderboard)
        {
            // Reopens only when the popup's root object is inactive, so an already visible popup
            // is not pushed again.
            if (!PopupManager.instance.GetView((int)PopUpNames.TROPHY).root.activeSelf)
            {
                OpenTrophyPopup();
            }
        }

        private void OpenTrophyLeaderboardForDuplicateItem(bool showLeaderboard)
        {
            // Opens the popup unless it is already the current view; this also sends a new score
            // request.
            if (PopupManager.instance.GetCurrentView() == null || PopupManager.instance.GetCurrentView().GetId() != (int)PopUpNames.TROPHY)
            {
                this.OpenTrophyPopup();
            }

            TrophyPopup tPopup = (TrophyPopup)PopupManager.instance.GetView((int)PopUpNames.TROPHY);
            tPopup.SelectLeaderboardPannel(true);

            // Listeners are removed before isOn changes, so forcing the tabs does not run their
            // panel-switching callbacks.
            tPopup.trophyToggle.onValueChanged.RemoveAllListeners();
            tPopup.trophyToggle.interactable = false;
            tPopup.trophyToggle.isOn = false;

            tPopup.leaderboardToggle.onValueChanged.RemoveAllListeners();
            tPopup.leaderboardToggle.interactable = false;
            tPopup.leaderboardToggle.isOn = true;

            // Both toggles are already set and non-interactable here, so the user cannot switch
            // away from the leaderboard.
            tPopup.trophyToggle.group.enabled = false;
        }

        private void CancelPopupHandler(int obj)
        {
            PopupManager.instance.PopView();
            base.Dispatcher.Dispatch(new MVCEvent(GetScoresEvent.RESET_SCORE));
            // Lets the duplicated items service know the popup was closed from here.
            this._duplicatedItemService.TrophyPopUpExternalClose();
        }

        public override void Destroy()
        {
            if (this._duplicatedItemService != null)
            {
                if (this._duplicatedItemService.giftSelected.HasCallback(OpenTrophyLeaderboardForDuplicateItem))
                {
                    this._duplicatedItemService.giftSelected.Unbind(OpenTrophyLeaderboardForDuplicateItem);
                }

                // Checked only inside the service null-check; both references are set together in
                // Initialize.
                if (this._giftBoxModel.sendGiftReleased.HasCallback(ReOpenTrophyPopup))
                {
                    this._giftBoxModel.sendGiftReleased.Unbind(ReOpenTrophyPopup);
                }
            }

            base.Destroy();
        }
    }
}
