using Assets.Source.Type.Enum;
using Json.Parser;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using System.Collections.Generic;

namespace Prisaro.Controller
{
	public class CommonGameDataInitializationController : MSDKDeviceRegistrationController
	{
		private static readonly string FEDERATED_ID = "federated_id";
		private static readonly string FIRST_CONNECTION = "first_connection";
		private static readonly string PLAYER = "player";
		private static readonly string METRICS = "metrics";
		private static readonly string ACHIEVEMENTS = "achievements";
		private static readonly string TIMESTAMP = "timestamp";
		private static readonly string TRAINERS = "trainers";
		private static readonly string TRAININGS = "trainings";
		private static readonly string HIDDEN_COLLECTIBLE_TIMERS = "hidden_collectible_timers";
		private static readonly string HIDDEN_COLLECTIBLE_RESET_TIMESTAMP = "hidden_collectible_reset_timestamp";
		private static readonly string CHALLENGES = "challenges";

		public static readonly object loading = new object();

		private NetworkService _networkService;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public override void CreationComplete()
		{
			base.CreationComplete();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			UserEvent userEvent = GetEvent<UserEvent>();
			if (userEvent != null && userEvent.sourceId == UserEvent.ID_FROM_FEDERATED_ID)
			{
				_userModel.federatedId = userEvent.identificationId;
			}
			else if (string.IsNullOrEmpty(_userModel.federatedId))
			{
				base.Execute();
				return;
			}
			_parameters[FEDERATED_ID] = _userModel.federatedId;
			_networkService.SendRequest(NetworkRouteName.GAME_FIRSTCONNECTION, _parameters, ConnectionSucceedHandler);
		}

		private void ConnectionSucceedHandler(JSON json)
		{
			bool connected = _userModel.state == ModelState.AVAILABLE;
			JSON player = json.ToJSON(PLAYER);
			Timestamp.serverTimestamp = json.ToInt(TIMESTAMP);
			if (!connected)
			{
				_userModel.firstConnection = json.ToBoolean(FIRST_CONNECTION);
			}
			Dispatcher.Dispatch(new UserInfoEvent(UserInfoEvent.INIT_USER, player));
			Dispatcher.Dispatch(new CompetitionEvent(CompetitionEvent.INITIALIZE, 0, 0));
			Dispatcher.Dispatch(new MVCEvent<JSON>(InitializationEvent.INIT_HORSES, json));
			Dispatcher.Dispatch(new MVCEvent<bool>(InitializationEvent.INIT_PLAYER_INVENTORY, false));
			Dispatcher.Dispatch(new TrainerEvent(TrainerEvent.CONFIGURE, json.ToArray<JSON>(TRAINERS), json.ToArray<JSON>(TRAININGS), null));
			Dispatcher.Dispatch(new CurrencyEvent(CurrencyEvent.INIT_CURRENCY, player.ToInt(CurrencyModel.SOFT_CURRENCY), player.ToInt(CurrencyModel.HARD_CURRENCY)));
			Dispatcher.Dispatch(new MetricEvent(MetricEvent.RECEIVE_JSON, json.ToArray<JSON>(METRICS)));
			Dispatcher.Dispatch(new MVCEvent(TrophyEvent.INITIALIZE));
			Dispatcher.Dispatch(new MVCEvent<JSON[]>(AchievementEvent.INITIALIZE, json.ToArray<JSON>(ACHIEVEMENTS)));
			Dispatcher.Dispatch(new InitHiddenCollectibleEvent(InitHiddenCollectibleEvent.INIT, json.ToArray<JSON>(HIDDEN_COLLECTIBLE_TIMERS), json.ToInt(HIDDEN_COLLECTIBLE_RESET_TIMESTAMP)));
			if (ModelExists<SharedQuestDataModel>())
			{
				GetModel<SharedQuestDataModel>().challenges = json.ToArray<JSON>(CHALLENGES);
				Dispatcher.Dispatch(new QuestEvent(QuestEvent.SYNCHRONIZE_QUEST_DATA, (MapEnum)GetModel<MapModel>().sceneId));
				Dispatcher.Dispatch(new MVCEvent(TimedPackEvent.GET_CURRENT_ITEM_PACK));
			}
			Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, loading));
			Dispatcher.Dispatch(new MVCEvent(ApplicationEvent.COMMON_DATA_ARE_SET));
			if (!connected)
			{
				Dispatcher.Dispatch(new LoadingSceneEvent(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE));
			}
		}
	}
}
