using System.Collections.Generic;
using System.Net;
using Ownion.Context;
using Ownion.Controller;
using Ownion.Event;
using OwnionLang.Event;
using OwnionLang.Model;
using OwnionLang.Type.Enum;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class OpeningScreenTests
	{
		private static readonly List<NetworkEvent> _networkEvents = new List<NetworkEvent>();

		private class NetworkEventController : AbstractController
		{
			public override void Execute()
			{
				_networkEvents.Add(GetEvent<NetworkEvent>());
			}
		}

		[Fact]
		public void TheStartSignsInANewPlayerThatTheServerMakesAndAsksForItsMapScene()
		{
			List<string> scenes = new List<string>();
			UnityEngine.Events.UnityAction<Scene, LoadSceneMode> loaded = delegate(Scene scene, LoadSceneMode mode) { scenes.Add(scene.name); };
			SceneManager.sceneLoaded += loaded;
			using (GameHost host = new GameHost())
			{
				OpeningScreenContext context = host.Start<OpeningScreenContext>();
				UserModel user = context.GetModel<UserModel>();
				Assert.True(host.RunUntil(() => scenes.Contains(MapModel.MAP_NAMES[Assets.Source.Type.Enum.MapEnum.TUTORIAL])));

				GameServer.Player player = Assert.Single(host.server.game.players);
				Assert.Equal(GameHost.DeviceId(), player.federatedId);
				Assert.Equal(player.id, user.playerId);
				Assert.True(user.firstConnection);
			}
			SceneManager.sceneLoaded -= loaded;
		}

		[Fact]
		public void AReturningPlayerIsFoundAgainWithItsMetricsTrophiesAndAchievements()
		{
			using (GameHost host = new GameHost())
			{
				host.StartOpeningScreen();
				GameServer.Player player = host.server.game.players[0];
				player.profile["name"] = "Ada";
				player.metrics[(int)MetricEnum.KM] = 30;
				player.metrics[(int)MetricEnum.JUMPS] = 12;
				player.achievementLevels[2] = 1;
				ContextHandler.GetInstance().ResetSingletonModel();

				OpeningScreenContext context = host.StartOpeningScreen();
				UserModel user = context.GetModel<UserModel>();
				Assert.Single(host.server.game.players);
				Assert.Equal(player.id, user.playerId);
				Assert.False(user.firstConnection);
				Assert.Equal("Ada", user.playerName);
				Assert.Equal(30, context.GetModel<PlayerMetricModel>().metrics[MetricEnum.KM]);
				Assert.Equal(2, context.GetModel<TrophyModel>().trophyCurrency);
				AchievementModel achievements = context.GetModel<AchievementModel>();
				Assert.True(achievements.isInitialized);
				Assert.Equal(1, achievements.achievementToCurrentLevel[2]);
				Assert.Equal(3, achievements.achievements.Count);
			}
		}

		[Fact]
		public void ResettingTheAccountForgetsThePlayerAndTheReloadedMapSignsInANewGuestWhoChoosesAGender()
		{
			_networkEvents.Clear();
			using (GameHost host = new GameHost())
			{
				CustomizationContext customization = null;
				UnityEngine.Events.UnityAction<Scene, LoadSceneMode> loaded = delegate(Scene scene, LoadSceneMode mode)
				{
					if (scene.name == "UIScene")
					{
						host.mainContext.BindController<NetworkEventController>(NetworkEvent.REMOVE_REQUEST);
						RewardTests.PutManagers();
					}
					else if (scene.name == "FirstCustomizationScene")
					{
						customization = new GameObject(scene.name).AddComponent<CustomizationContext>();
					}
				};
				SceneManager.sceneLoaded += loaded;
				MainContext context = host.EnterMap();
				for (int reset = 1; reset <= 2; reset++)
				{
					UserModel user = context.GetModel<UserModel>();
					string federatedId = user.federatedId;
					bool forgotten = false;
					user.accountReset.Bind(delegate(bool value) { forgotten = value; });

					context.dispatcher.Dispatch(new MVCEvent(UserEvent.RESET_ACCOUNT));

					Assert.True(forgotten);
					Assert.Equal(-1, user.playerId);
					MainContext reloaded = context;
					customization = null;
					Prisaro.Mediator.ResetMediator reload = new GameObject("Reset").AddComponent<Prisaro.Mediator.ResetMediator>();
					EngineLoop.Press(GameHost.Wire(reload.gameObject.AddComponent<UnityEngine.UI.Button>(), reload.ReloadScene));
					Assert.True(host.RunUntil(() => customization != null && customization.GetModel<ApplicationModel>().applicationState == ApplicationState.SELECT_GENDER));
					context = host.mainContext;
					Assert.NotSame(reloaded.GetModel<CurrencyModel>(), context.GetModel<CurrencyModel>());
					GameServer.Player player = host.server.game.players[reset];
					Assert.Equal(reset + 1, host.server.game.players.Count);
					Assert.NotEqual(federatedId, player.federatedId);
					Assert.Equal(GameHost.DeviceId(), context.GetModel<UserModel>().federatedId);
					Assert.Equal(player.id, context.GetModel<UserModel>().playerId);
					customization.dispatcher.Dispatch(new GenderEvent(GenderEvent.CHANGE_GENDER, reset));
					Assert.True(host.RunUntil(() => (int)player.profile["gender"] == reset));
					Assert.Empty(_networkEvents);
				}
				SceneManager.sceneLoaded -= loaded;
			}
		}

		[Fact]
		public void ARefusedRequestReachesTheExceptionHandlerAndWithNoServerSettingARequestFailsAsAnUnreachableServer()
		{
			_networkEvents.Clear();
			using (GameHost host = new GameHost())
			{
				OpeningScreenContext context = host.SignIn();
				context.BindController<NetworkEventController>(NetworkEvent.REMOVE_REQUEST);
				context.BindController<NetworkEventController>(NetworkEvent.SAVE_REQUEST);
				Dictionary<string, string> unknownField = new Dictionary<string, string>();
				unknownField["no_such_field"] = "1";
				object[] player = new object[] { context.GetModel<UserModel>().playerId };

				context.GetService<Prisaro.Service.NetworkService>().SendRequest(NetworkRouteName.PLAYER_UPDATE, player, unknownField);

				Assert.True(host.RunUntil(() => _networkEvents.Count > 0));
				Assert.Equal(HttpStatusCode.BadRequest, _networkEvents[0].status);
				System.Environment.SetEnvironmentVariable("PRISARO_SERVER_URL", null);

				context.GetService<Prisaro.Service.NetworkService>().SendRequest(NetworkRouteName.PLAYER_UPDATE, player, new Dictionary<string, string>());

				Assert.True(host.RunUntil(() => _networkEvents.Count > 1));
				Assert.Equal(HttpStatusCode.RequestTimeout, _networkEvents[1].status);
			}
		}
	}
}
