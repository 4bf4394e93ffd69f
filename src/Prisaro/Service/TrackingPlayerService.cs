/*
 * Turns gameplay events into player metric updates by dispatching UpdateMetricEvent with ADD or
 * MODIFY_IF_GREATER and a MetricEnum, and periodically asks for dirty metrics to be saved. Start
 * chains initialization: when the player metric model is initialized, Facebook handlers are bound
 * and the player model is awaited. When the player model is initialized, a sync timer starts and
 * the quest, gift, inventory and dispatcher callbacks are bound. Paddock, grooming and horse
 * callbacks are bound in Start when their models exist. A grooming counter is shared by the
 * cleaning and paddock-horse handlers.
 */
using Prisaro.Model;
using Assets.Source.Type;
using Ownion.Service;
using UIManager.Model;
using UnityEngine;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Avocadow.AI.Core.Msa;
using Ownion.Event;
using QuestTool.Enum;
using Ownion.Model;
using Ownion.Shared.Type;
using Prisaro.Event;
using QuestTool.Type;
using Prisaro.Parser;

namespace Prisaro.Service {

	public class TrackingPlayerService : AbstractService {

		private QuestModel _questModel;
		private PlayerModel _playerModel;
		private GiftBoxModel _giftBoxModel;
		private InventoryModel _inventoryModel;
		private ApplicationModel _applicationModel;
		private CompetitionModel _competitionModel;
		private LoadAssetService _loadAssetService;
		private PlayerMetricModel _playerMetricModel;
		private FacebookModel _facebookModel;
		private VisitingPaddockModel _visitingPaddockModel;
		private GroomingModel _groomingModel;
		private HorsesModel _horsesModel;

		/// <summary>
		/// Created only in PlayerModelStateChanged, so it stays null until the player model is
		/// initialized.
		/// </summary>
		private Timer _syncTimer;

		/// <summary>
		/// Counts cleanings of visited horses since the last confidence update or paddock horse
		/// change.
		/// </summary>
		private int _socialGroomCount;

		public TrackingPlayerService() {
		}

		public override void Start() {
			_playerModel = GetModel<PlayerModel>();
			_giftBoxModel = GetModel<GiftBoxModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_applicationModel = GetModel<ApplicationModel>();
			_competitionModel = GetModel<CompetitionModel>();
			_loadAssetService = GetService<LoadAssetService>();
			_playerMetricModel = GetModel<PlayerMetricModel>();
			_facebookModel = GetModel<FacebookModel>();
			_visitingPaddockModel = GetModel<VisitingPaddockModel>();
			_horsesModel = GetModel<HorsesModel>();
			_groomingModel = GetModel<GroomingModel>();
			// The quest model is looked up per scene id rather than as a single shared model.
			_questModel = GetDuplicate<QuestModel>(_applicationModel.sceneId);
			// Per-frame Update does nothing; metric saving is driven by the sync timer and by
			// Paused.
			ChangeUpdateMode(ServiceUpdateMode.ManuallyExecute);
			// Handles both orders: if the metric model is already initialized it runs the handler
			// at once, otherwise it waits for the state change, so the handler chain runs either
			// way.
			if (_playerMetricModel.state == ModelState.Initialized) {
				PlayerMetricModelStateChanged(_playerMetricModel.state);
			} else {
				_playerMetricModel.stateChanged.Bind(PlayerMetricModelStateChanged);
			}
			// Grooming callbacks are bound only when a visiting paddock model exists.
			if (_visitingPaddockModel != null) {
				_visitingPaddockModel.paddockVisited.Bind(PaddockVisitedHandler);
				_groomingModel.horseFullyCleaned.Bind(HorseFullyCleanedHandler);
				_visitingPaddockModel.BindPaddockHorseChangedCallback(PaddockHorseChangedHandler);
			}
			if (_horsesModel != null) {
				_horsesModel.BindNewHorseObtainedCallback(NewHorseObtained);
			}
		}

		public override void Update() {
		}

		public override void Paused() {
			// Forces the same dirty check as a timer tick, so unsaved metrics get a save request
			// when the service pauses.
			SyncTimerTickedHandler(_syncTimer);
		}

		private void PlayerModelStateChanged(ModelState state) {
			if (state == ModelState.Initialized) {
				// The interval comes from the game settings field for metric sync; the timer ticks
				// SyncTimerTickedHandler until Destroy stops it.
				_syncTimer = new Timer(GameSettingsParser.GetInt(GameSettingsParser.FIELD_METRIC_SYNC, _loadAssetService), true, _playerModel.environment);
				_syncTimer.ticked.Bind(SyncTimerTickedHandler);
				_syncTimer.Start();
				BindPlayerCallback();
			}
		}

		private void BindPlayerCallback() {
			if (_questModel != null) {
				// If no main quest is active yet, it binds to the active-quest change and attaches
				// the quest state handler later.
				if (_questModel.mainQuestActive != null) {
					_questModel.mainQuestActive.stateChanged.Bind(MainQuestStateChangedHandler);
				} else {
					_questModel.mainQuestActiveChanged.Bind(MainQuestActiveChangedHandler);
				}
			}
			if (_giftBoxModel != null) {
				_giftBoxModel.sendGiftSucceeded.Bind(SendGiftSucceededHandler);
				_giftBoxModel.takeGiftSucceeded.Bind(TakeGiftSucceededHandler);
			}
			_inventoryModel.completeSetAdded.Bind(CompleteSetAddedHandler);
			Dispatcher.BindCallback(QuestEvent.TERMINATE_CHALLENGE, ChallengeTerminatedHandler);
			Dispatcher.BindCallback(CompetitionEvent.COMPLETE, CompetitionSucceedHandler);
			Dispatcher.BindCallback(CollectHiddenCollectibleEvent.COLLECT, HiddenCollectibleCollectedHandler);
			Dispatcher.BindCallback(ActivityEvent.SET_VISIBLE_ACTIVITY, ActivityVisibilitySetHandler);
			// CompetitionEvent.COMPLETE has two handlers: one adds stars for the finished
			// competition, the other recomputes the total across competitions.
			Dispatcher.BindCallback(CompetitionEvent.COMPLETE, CompetitionCompletedHandler);
		}

		private void PlayerMetricModelStateChanged(ModelState state) {
			if (state == ModelState.Initialized) {
				if (_playerModel != null) {
					if (_playerModel.state != ModelState.Initialized) {
						_playerModel.stateChanged.Bind(PlayerModelStateChanged);
					} else {
						PlayerModelStateChanged(ModelState.Initialized);
					}
				}
				// An already connected account is counted immediately, since the connected event
				// will not fire again.
				if (_facebookModel.isConnected) {
					FacebookConnectedHandler(_facebookModel.isConnected);
					FacebookFriendsUpdatedHandler(true);
				} else {
					_facebookModel.connected.Bind(FacebookConnectedHandler);
				}
				_facebookModel.friendsUpdated.Bind(FacebookFriendsUpdatedHandler);
			}
		}

		private void SyncTimerTickedHandler(Timer t) {
			// Saving is only requested when the metric model reports unsaved changes.
			if (_playerMetricModel != null && _playerMetricModel.dirty)	{
				Dispatcher.Dispatch(new MVCEvent(UpdateMetricEvent.SAVE));
			}
		}

		private void ChallengeTerminatedHandler(IEvent evt) {
			AbstractChallenge challenge = (AbstractChallenge)((QuestEvent)evt).quest;
			int score = challenge.GetLastScoreStar();
			// The metric is chosen by offset: a challenge with difficulty 2 gives metric value 7.
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, score, (MetricEnum)(5 + (int)challenge.difficulty)));
			// Only stars above the previous best are added: score 3 after best 1 adds 2, while
			// score 1 after best 2 clamps to 0.
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, System.Math.Max(0, score - challenge.GetPreviousBestScoreStar()), MetricEnum.CHALLENGE_UNIQUE_STARS ));
		}

		private void CompetitionSucceedHandler(IEvent evt) {
			Competition competition = _competitionModel.competitions[((CompetitionEvent)evt).competitionId];
			// One is added to the star score, so a last score of 2 adds 3 to the metric at 10 plus
			// the difficulty.
			int score = competition.GetLastScoreStar() + 1;
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, score, (MetricEnum)(10 + (int)competition.difficulty)));
		}

		private void MainQuestActiveChangedHandler(bool active) {
			// The HasCallback check stops a repeated active-quest change from binding the same
			// handler twice.
			if (_questModel.mainQuestActive != null && !_questModel.mainQuestActive.stateChanged.HasCallback(MainQuestStateChangedHandler)) {
				_questModel.mainQuestActive.stateChanged.Bind(MainQuestStateChangedHandler);
			}
		}

		private void MainQuestStateChangedHandler(QuestState questState) {
			if (questState == QuestState.SUCCESS && _questModel.mainQuestActive != null) {
				// The stored pending quest index, or 1000 when none is stored, is compared; a
				// match with the active main quest id skips the count.
				int quest_index = MSDKGamePreferences.GetInt(MSDKGamePreferences.PENDING_END_QUEST, 1000);
				if (quest_index != _questModel.mainQuestActive.mainQuestId) {
					Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.MAIN_QUEST));
				}
			}
		}

		private void ActivityVisibilitySetHandler(IEvent evt) {
			// Integer division compares the ten-thousands blocks: activity ids 30012 and 30500
			// both give 3.
			if (((Prisaro.Event.ActivityEvent)evt).activityId / 10000 == ActivityVisibilityOffsetEnum.PANORAMA_POINT / 10000) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.PANORAMA_POINTS));
			}
			// The map check runs apart from the panorama check, so one activity can raise both
			// metrics; map ids outside 0 to 4 add nothing.
			int mapId = ((Prisaro.Event.ActivityEvent)evt).mapId;
			if (mapId == 0) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.BEACH_INTEREST_POINTS));
			} else if (mapId == 1) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.PLAIN_INTEREST_POINTS));
			} else if (mapId == 2) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.CANYON_INTEREST_POINTS));
			} else if (mapId == 3) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.FOREST_INTEREST_POINTS));
			} else if (mapId == 4) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.MOUNTAIN_INTEREST_POINTS));
			}
		}

		private void SendGiftSucceededHandler(GiftResponse response) {
			Debug.Log("Add Send Gift metrics");
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.SEND_GIFTS));
		}

		private void NewHorseObtained(Horse newHorse) {
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.GAIN_HORSES));
			// Every new horse counts once, and a divine horse also raises the divine count.
			if (newHorse.isDivine) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.GAIN_DIVINE_HORSES));
			}
		}

		private void CompleteSetAddedHandler(int completeSetId) {
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.ITEM_SETS));
		}

		private void TakeGiftSucceededHandler(GiftResponse response) {
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.ACCEPT_GIFTS));
		}

		private void HiddenCollectibleCollectedHandler(IEvent evt)	{
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.HIDDEN_COLLECTIBLES));
		}

		private void CompetitionCompletedHandler(IEvent evt) {
			int score = 0;
			// The total is rebuilt from best scores, skipping the tutorial: best stars 0 and 2
			// give 1 + 3 = 4.
			foreach (Competition competition in _competitionModel.competitions.Values) {
				if (competition.id != CompetitionModel.COMPETITION_TUTORIAL_ID) {
					score += competition.GetBestScoreStar() + 1;
				}
			}
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, score, MetricEnum.COMPETITION_UNIQUE_STARS));
		}

		private void FacebookConnectedHandler(bool connected) {
			if (connected) {
				Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, 1, MetricEnum.FACEBOOK_CONNECT));
			}
		}

		private void FacebookFriendsUpdatedHandler(bool updated) {
			// The value 2 is sent on every call, whatever the flag.
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, 2, MetricEnum.FACEBOOK_FRIEND));
		}

		private void PaddockVisitedHandler(int playerId) {
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.PADDOCKS_VISITED));
		}

		private void HorseFullyCleanedHandler(bool cleaned) {
			Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, MetricEnum.GROOM_OTHER_HORSES));
			_socialGroomCount++;
			// After the counter reaches Horse.CONFIDENCE_GROOM_THRESHOLD it resets to 0 and a
			// confidence update fires; with a threshold of 3, the third and sixth cleanings fire.
			if (_socialGroomCount >= Horse.CONFIDENCE_GROOM_THRESHOLD) {
				_socialGroomCount = 0;
				this.Dispatcher.Dispatch(new MVCEvent<bool>(HorseEvent.UPDATE_CONFIDENCE, true));
			}
		}

		private void PaddockHorseChangedHandler(Horse horse) {
			// Moving to another paddock horse drops any partial count toward the confidence
			// threshold.
			_socialGroomCount = 0;
		}

		public override void Stop() {}

		public override void Destroy() {
			// The timer is null when the player model never finished initializing.
			if (_syncTimer != null) {
				_syncTimer.Stop();
				_syncTimer.Dispose();
			}
		}
	}
}
