/*
 * Drives a map marker button that targets either a quest or a custom place, stored by
 * SetRelatedQuest or SetCustomPlace before Activate is called. Activate opens the matching popup
 * directly, or first asks the player to leave the current activity, dispatching CANCEL_ACTIVITIES
 * and then opening the popup once they confirm. Popup handlers either dispatch a TeleportEvent
 * that sets the destination and then step the application back to IN_GAME, or send a
 * buying-confirmation event whose callback performs the fast travel or the timer skip. Every
 * destination event reuses the same stored map, positions, rotation and stamp mask.
 */
using Assets.Source.Type.Enum;
using QuestTool.Enum;
using OwnionLang.Model;
using Prisaro.Event;
using Prisaro.Asset;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.View;
using Prisaro.Type.Enum;
using QuestTool.Quest.PersonalityStamp;
using QuestTool.Map;
using QuestTool.Type;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Ownion.Event;
using Ownion.Mediator;

namespace Prisaro.Mediator
{
	public class MarkerButtonMediator : AbstractMediator
	{
        /// <summary>
        /// Read by Activate and SkipCookingTimeHandler for the challenge name that replaces
        /// ActivityTranslations.ACTIVITY_VAR in titles, so it must be assigned before either runs.
        /// </summary>
        public ActivityTranslations activityTranslations { get; set; }
        /// <summary>
        /// Supplies the file/key tuples for the leave-activity, fast-travel and skip-timer texts;
        /// it must be set before those popups or events are built.
        /// </summary>
        public BuyingConfirmationTranslations buyingConfirmationTranslations { get; set; }

		private LoadAssetService _loadAssetService;
		private ApplicationModel _applicationModel;
		private HorsesModel _horsesModel;
        private LangModel _langModel;
		private MapModel _mapModel;
		private NavigationModel _navigationModel;
		private PlayerModel _playerModel;
		private QuestModel _questModel;
		private UserModel _userModel;
		
        /// <summary>
        /// Null for custom-place markers; its runtime type (AbstractChallenge or
        /// PersonalityStampQuest) chooses which popup ShowPopup pushes.
        /// </summary>
        private AbstractQuest _relatedQuest;

        /// <summary>
        /// Stays NONE unless SetCustomPlace runs; ShowPopup and OnFastTravel treat NONE as meaning
        /// no custom place.
        /// </summary>
        private CustomPlaceEnum _customPlace = CustomPlaceEnum.NONE;
        private MapEnum _mapTarget;
        private Vector3 _teleportPosition = new Vector3();
        private Vector3 _realPosition = new Vector3();
        private Quaternion _teleportRotation = new Quaternion();
        private int _stampMask;

        private ChallengePopupView _challengePopup;
        private NavigationPopup _navigationPopup;

        /// <summary>
        /// Stays -1 until a skip is requested; SkipCookingTimeHandler stores the cost here so
        /// BoughtSkipCookingTime can send it once the purchase is confirmed.
        /// </summary>
        private int _lastSkipCost = -1;

        public MarkerButtonMediator()
        {
        }

        /// <summary>
        /// Leaves _customPlace untouched; if both setters were called, OnFastTravel sends the quest
        /// rather than the place because it checks the quest first.
        /// </summary>
        public void SetRelatedQuest(AbstractQuest relatedQuest, MapEnum targetMap, Vector3 realPosition, Vector3 teleportPostion, Quaternion teleportRotation, int stampMask)
        {
            this._relatedQuest = relatedQuest;
            this._mapTarget = targetMap;
            this._realPosition = realPosition;
            this._teleportPosition = teleportPostion;
            this._teleportRotation = teleportRotation;
            this._stampMask = stampMask;
        }

        /// <summary>
        /// Leaves _relatedQuest untouched, so a quest set earlier keeps priority in ShowPopup when
        /// it is a challenge or stamp quest.
        /// </summary>
        public void SetCustomPlace(CustomPlaceEnum customPlace, Vector3 position, MapEnum targetMap, Vector3 realPosition, Vector3 teleportPostion, Quaternion teleportRotation, int stampMask)
        {
            this._customPlace = customPlace;
            this._mapTarget = targetMap;
            this._realPosition = realPosition;
            this._teleportPosition = teleportPostion;
            this._teleportRotation = teleportRotation;
            this._stampMask = stampMask;
        }

        #region events

		public override void Initialize()
		{
            this._loadAssetService = GetService<LoadAssetService>();
			this._applicationModel = GetModel<ApplicationModel>();
			this._horsesModel = WaitModel<HorsesModel>();
            this._langModel = GetModel<LangModel>();
			this._mapModel = GetModel<MapModel>();
			this._navigationModel = WaitModel<NavigationModel>();
			this._playerModel = GetModel<PlayerModel>();
			this._userModel = WaitModel<UserModel>();
			// The quest model is looked up per scene by the map model's sceneId, so _mapModel has
			// to be assigned on the line above before this runs.
			this._questModel = GetDuplicate<QuestModel>(this._mapModel.sceneId);
		}

        public void Activate()
        {
            // The popup opens directly only when no challenge is active, the quest model allows
            // this kind of parallel activity, and no stamp quest is RUNNING; any other case falls
            // through to the leave-activity prompt.
            if ((this._questModel.challengeActive == null) && this.CanDoRelatedQuest())
            {
                if ((this._questModel.stampQuestActive == null) || (this._questModel.stampQuestActive.state != QuestState.RUNNING))
                {
                    this.ShowPopup();
                    return;
                }
            }
            // The title template gets ACTIVITY_VAR replaced by the translated challenge name and
            // is then uppercased before being set on the "Title" text.
            UIManager.AbstractPopupView askPopup = UIManager.PopupManager.instance.PushView(UIManager.PopupId.ASK_LEAVE_ACTIVITY_POPUP);
            StringBuilder builder = new StringBuilder();
            builder.Append(this._langModel.GetText(this._langModel.LoadFileFromName(this.buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.file), this.buyingConfirmationTranslations.LEAVE_ACTIVITY_TITLE_TUPLE.key));
            builder.Replace(ActivityTranslations.ACTIVITY_VAR, this._langModel.GetText(this._langModel.LoadFileFromName(this.activityTranslations.CHALLENGE_TUPLE.file), this.activityTranslations.CHALLENGE_TUPLE.key));
            askPopup.UpdateText("Title", builder.ToString().ToUpper());
            askPopup.validateSignal.Bind(ValidatePopupHandler);
            askPopup.cancelSignal.Bind(CancelPopupHandler);
        }

        /// <summary>
        /// Returns true for a null quest or any other quest type, so custom-place markers never
        /// block Activate; only challenges and stamp quests are checked.
        /// </summary>
        private bool CanDoRelatedQuest()
        {
            if (this._relatedQuest != null)
            {
                if (this._relatedQuest is AbstractChallenge)
                {
                    return this._questModel.CanDoParallelActivity(ParallelActivityType.CHALLENGE);
                }
                else if (this._relatedQuest is PersonalityStampQuest)
                {
                    return this._questModel.CanDoParallelActivity(ParallelActivityType.PERSONNALITY_STAMPS);
                }
            }
            return true;
        }

        /// <summary>
        /// The prompt is popped before cancelling activities and opening the new popup, so the
        /// popup is pushed onto the stack with the prompt already gone.
        /// </summary>
        private void ValidatePopupHandler(int popupId)
        {
            UIManager.PopupManager.instance.PopView();
            this.Dispatcher.Dispatch(new ActivityEvent(ActivityEvent.CANCEL_ACTIVITIES));
            this.ShowPopup();
        }

        private void CancelPopupHandler(int popupId)
        {
            UIManager.PopupManager.instance.PopView();
        }

        /// <summary>
        /// Each branch pushes its popup only when the current top view is not already that popup,
        /// so repeated taps don't stack duplicates.
        /// </summary>
        public void ShowPopup()
        {
            if (this._relatedQuest != null && this._relatedQuest is AbstractChallenge)
            {
                if (UIManager.PopupManager.instance.GetCurrentView() == null || (UIManager.PopupManager.instance.GetCurrentView() != null && UIManager.PopupManager.instance.GetCurrentView().GetId() != UIManager.PopupId.CHALLENGE_POPUP))
                {
                    // The view is kept in a field because SkipCookingTimeHandler later reads its
                    // timer.
                    this._challengePopup = (ChallengePopupView)UIManager.PopupManager.instance.PushView(UIManager.PopupId.CHALLENGE_POPUP);
                    this._challengePopup.FillChallengePopup(this._relatedQuest as AbstractChallenge, this._playerModel.currentHorse, this._langModel, this._navigationModel, this._userModel, this._loadAssetService);
                    this._challengePopup.PointAsDestination();
                    this._challengePopup.cancelSignal.Bind(CancelObjectiveHandler);
                    this._challengePopup.validateSignal.Bind(ValidateObjectiveHandler);
                    this._challengePopup.skipButton.clicked.Bind(SkipCookingTimeHandler);
                    this._challengePopup.fastTravel.Bind(FastTravelHandler);
                    // The HasCallback check stops RetryChallengeHandler from being bound again
                    // each time the challenge popup is reopened.
                    if (!this._questModel.challengeSkipped.HasCallback(RetryChallengeHandler))
                    {
                        this._questModel.challengeSkipped.Bind(RetryChallengeHandler);
                    }
                }
            }
            else if (this._relatedQuest != null && this._relatedQuest is PersonalityStampQuest)
            {
                if (UIManager.PopupManager.instance.GetCurrentView() == null || (UIManager.PopupManager.instance.GetCurrentView() != null && UIManager.PopupManager.instance.GetCurrentView().GetId() != UIManager.PopupId.PS_POPUP))
                {
                    PSPopupView psPopup = (PSPopupView)UIManager.PopupManager.instance.PushView(UIManager.PopupId.PS_POPUP);
                    psPopup.FillPSQuestPopup(this._relatedQuest as PersonalityStampQuest, this._playerModel.currentHorse, this._langModel, this._navigationModel);
                    psPopup.PointAsDestination(true);
                    psPopup.validationButton.interactable = true;
                    psPopup.cancelSignal.Bind(CancelObjectiveHandler);
                    psPopup.validateSignal.Bind(ValidateObjectiveHandler);
                    psPopup.fastTravel.Bind(this.FastTravelHandler);
                }
            }
            else if (this._customPlace != CustomPlaceEnum.NONE)
            {
                // MDSM places get the navigation popup and return here; if the navigation popup is
                // already on top, execution continues to the guide-popup check below.
                if (this._customPlace == CustomPlaceEnum.MDSM)
                {
                    if (UIManager.PopupManager.instance.GetCurrentView() == null || (UIManager.PopupManager.instance.GetCurrentView() != null && UIManager.PopupManager.instance.GetCurrentView().GetId() != UIManager.PopupId.NAVIGATION_POPUP))
                    {
                        NavigationPopup navigationPopup = (NavigationPopup)UIManager.PopupManager.instance.PushView(UIManager.PopupId.NAVIGATION_POPUP);
                        navigationPopup.FillPopup(this._navigationModel);
                        navigationPopup.validateSignal.Bind(ValidateGuideHandler);
                        navigationPopup.cancelSignal.Bind(CancelGuideHandler);
                        navigationPopup.fastTravel.Bind(FastTravelHandler);
                        return;
                    }
                }
                if (UIManager.PopupManager.instance.GetCurrentView() == null || (UIManager.PopupManager.instance.GetCurrentView() != null && UIManager.PopupManager.instance.GetCurrentView().GetId() != UIManager.PopupId.CUSTOM_PLACE_GUIDE_POPUP))
                {
                    GuideToCustomPlacePopup guidePopup = (GuideToCustomPlacePopup)UIManager.PopupManager.instance.PushView(UIManager.PopupId.CUSTOM_PLACE_GUIDE_POPUP);
                    guidePopup.FillGuideToCustomPlacePopup(this._customPlace, this._langModel, this._navigationModel);
                    guidePopup.validateSignal.Bind(ValidateGuideHandler);
                    guidePopup.cancelSignal.Bind(CancelGuideHandler);
                    guidePopup.fastTravel.Bind(FastTravelHandler);
                }
            }
        }

        /// <summary>
        /// Sends the custom place, not the quest, as the destination, then leaves the map states
        /// through RestoreInGame.
        /// </summary>
        private void ValidateGuideHandler(int a)
		{
            UIManager.PopupManager.instance.PopView();
            this.Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.SET_DESTINATION, this._customPlace, this._realPosition, this._teleportPosition, this._teleportRotation, this._mapTarget, this._stampMask));
            this.RestoreInGame();
        }

        private void CancelGuideHandler(int a)
		{
            UIManager.PopupManager.instance.PopView();
        }
		
		/// <summary>
		/// Shared by the challenge and stamp popups; it dispatches the leaderboard reset before
		/// popping the view.
		/// </summary>
		private void CancelObjectiveHandler(int viewId)
		{
            this.Dispatcher.Dispatch(new MVCEvent(GetChallengeLeaderboardEvent.RESET_LEADERBOARD));
            this._questModel.challengeSkipped.Dispose();
            UIManager.PopupManager.instance.PopView();
		}
		
		/// <summary>
		/// After popping, SetDirection dispatches the related quest as the destination.
		/// </summary>
		private void ValidateObjectiveHandler(int viewId)
		{
            this._questModel.challengeSkipped.Dispose();
            UIManager.PopupManager.instance.PopView();
            this.SetDirection();
		}

        private void FastTravelHandler(bool a)
        {
            // The top view has to be captured before PopView removes it; OnFastTravel later uses
            // its teleportButtonMediator.
            _navigationPopup = (NavigationPopup)UIManager.PopupManager.instance.GetCurrentView();
            UIManager.PopupManager.instance.PopView();
            // The price is built from the navigation model's teleport cost, and OnFastTravel runs
            // only if the player confirms the purchase.
            this.Dispatcher.Dispatch(new BuyingConfirmationEvent(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION, (StoreItem)null, this._langModel.GetText(this._langModel.LoadFileFromName(this.buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.file), this.buyingConfirmationTranslations.BUYING_CONFIRMATION_TITLE_TUPLE.key), this._langModel.GetText(this._langModel.LoadFileFromName(this.buyingConfirmationTranslations.BUYING_CONFIRMATION_CONTENT_TUPLE.file), this.buyingConfirmationTranslations.BUYING_CONFIRMATION_CONTENT_TUPLE.key), new Price(0, this._navigationModel.teleportSoftCurrenyCost), this.OnFastTravel, null));
        }
		
		/// <summary>
		/// Nothing happens unless the popup captured in FastTravelHandler has a teleport button
		/// mediator; the quest is preferred over the custom place, and RestoreInGame runs before
		/// that mediator is activated.
		/// </summary>
		public void OnFastTravel(int viewId)
		{
            this._questModel.challengeSkipped.Dispose();
            if (this._navigationPopup != null && this._navigationPopup.teleportButtonMediator != null)
            {
                if (_relatedQuest != null)
                {
                    this.Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.SET_DESTINATION, _relatedQuest, this._realPosition, this._teleportPosition, this._teleportRotation, this._mapTarget, this._stampMask));
                }
                else if (this._customPlace != CustomPlaceEnum.NONE)
                {
                    this.Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.SET_DESTINATION, this._customPlace, this._realPosition, this._teleportPosition, this._teleportRotation, this._mapTarget, this._stampMask));
                }
                this.RestoreInGame();
                this._navigationPopup.teleportButtonMediator.Activate();
            }
        }

        #endregion events

        /// <summary>
        /// Sends _relatedQuest as the destination even when it is null.
        /// </summary>
        public void SetDirection()
        {
            this.Dispatcher.Dispatch(new TeleportEvent(TeleportEvent.SET_DESTINATION, this._relatedQuest, this._realPosition, this._teleportPosition, this._teleportRotation, this._mapTarget, this._stampMask));
            this.RestoreInGame();
        }

        /// <summary>
        /// From VISIT_MAP the state changes go to WORLD_MAP, then MAP, then IN_GAME, in that order;
        /// from MAP only IN_GAME is sent; any other state is left unchanged.
        /// </summary>
        public void RestoreInGame()
        {
            if (_applicationModel.applicationState == ApplicationState.VISIT_MAP)
			{
                this.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.WORLD_MAP));
                this.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.MAP));
                this.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
			}
            else if (_applicationModel.applicationState == ApplicationState.MAP)
            {
                this.Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
            }
        }

        //Skip Cooking Time

        public void SkipCookingTimeHandler(int numCurrency)
        {
            // Bound only on the challenge popup, so _challengePopup has already been set by
            // ShowPopup by the time this runs.
            _lastSkipCost = numCurrency;
            StringBuilder builder = new StringBuilder();
            builder.Append(_langModel.GetText(_langModel.LoadFileFromName(this.buyingConfirmationTranslations.BUYING_SKIP_TIMER_TITLE_TUPLE.file), this.buyingConfirmationTranslations.BUYING_SKIP_TIMER_TITLE_TUPLE.key));

            builder.Replace(ActivityTranslations.ACTIVITY_VAR, _langModel.GetText(_langModel.LoadFileFromName(this.activityTranslations.CHALLENGE_TUPLE.file), this.activityTranslations.CHALLENGE_TUPLE.key));
            // The challenge popup's timer travels with the confirmation event, and
            // BoughtSkipCookingTime is the confirm callback.
            this.Dispatcher.Dispatch(new BuyingConfirmationEvent(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION, _challengePopup.timer, builder.ToString(), _langModel.GetText(_langModel.LoadFileFromName(this.buyingConfirmationTranslations.BUYING_SKIP_TIMER_CONTENT_TUPLE.file), this.buyingConfirmationTranslations.BUYING_SKIP_TIMER_CONTENT_TUPLE.key), BoughtSkipCookingTime, null));
        }

        void BoughtSkipCookingTime(int a)
        {
            // Sends the cost stored by the last skip request, so every confirmation reports the
            // most recent amount.
            this.Dispatcher.Dispatch(new QuestEvent(QuestEvent.SKIP_COOKING_TIME, this._relatedQuest, this._lastSkipCost));
        }

        private void RetryChallengeHandler(int challengeId)
        {
            this._questModel.challengeSkipped.Dispose();
            // Only a skip for this marker's challenge re-points the top popup; ids for other
            // challenges are ignored after the dispose above.
            if (this._relatedQuest.uid == challengeId)
            {
                ChallengePopupView challengePopup = (ChallengePopupView)UIManager.PopupManager.instance.GetCurrentView();
                if (challengePopup != null)
                {
                    challengePopup.PointAsDestination();
                }
            }
        }

        private void ChallengePopupHide(int a)
        {
            StartCoroutine(ReopenPopup());
        }

        IEnumerator ReopenPopup()
        {
            yield return new WaitForSeconds(0.1f);
            this.ShowPopup();
        }
	}
}
