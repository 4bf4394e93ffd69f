using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Ownion.Context;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class GameplayTests
	{
		[Fact]
		public void TheMapSceneStartsAfterTheOpeningScreenAndFillsItsModelsFromTheServer()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.items[1001] = 1;
				player.hardCurrency = 7;

				MainContext context = host.EnterMap();

				HorsesModel horses = context.GetModel<HorsesModel>();
				Assert.Equal(player.horses[0].id, horses.GetCurrentHorse().id);
				Assert.Equal(1, context.GetModel<InventoryModel>().GetItemQuantity(1001));
				Assert.Equal(7, context.GetModel<CurrencyModel>().hardCurrency);
				Assert.True(context.GetModel<StoreModel>().storeItems.ContainsKey(2001));
			}
		}

		[Fact]
		public void ThePlayerStartsAtItsMapsSpawnOrAtThePlaceItSavedThereUnlessTheServerResetsIt()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.profile["map"] = (int)MapEnum.COAST;
				MainContext coast = host.EnterMap();
				Assert.Equal(MapEnum.COAST, coast.sceneId);
				Assert.Equal(new Vector3(120f, 0f, -60f), coast.GetModel<PlayerModel>().position);
				Vector3 saved = new Vector3(200f, 0f, 40f);
				coast.dispatcher.Dispatch(new LocationEvent(LocationEvent.SAVE_PLAYER_LOCATION, saved, Quaternion.identity, (int)MapEnum.COAST));

				Assert.Equal(saved, Relaunch(host).GetModel<PlayerModel>().position);
				player.profile["map"] = (int)MapEnum.TUTORIAL;
				Assert.Equal(Vector3.zero, Relaunch(host).GetModel<PlayerModel>().position);
				player.profile["map"] = (int)MapEnum.COAST;
				Assert.Equal(saved, Relaunch(host).GetModel<PlayerModel>().position);
				player.resetPosition = true;
				Assert.Equal(new Vector3(120f, 0f, -60f), Relaunch(host).GetModel<PlayerModel>().position);
				Assert.False(player.resetPosition);
			}
		}

		private static MainContext Relaunch(GameHost host)
		{
			ContextHandler.GetInstance().ResetSingletonModel();
			return host.EnterMap();
		}

		[Fact]
		public void ChangingTheApplicationStateLoadsItsSceneOnce()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				List<string> loaded = new List<string>();
				UnityAction<Scene, LoadSceneMode> loading = delegate(Scene scene, LoadSceneMode mode) { loaded.Add(scene.name); };
				SceneManager.sceneLoaded += loading;

				foreach (ApplicationState state in new[] { ApplicationState.STORE, ApplicationState.IN_GAME, ApplicationState.STORE, ApplicationState.STABLE })
				{
					context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, state));
					EngineLoop.Frame();
				}
				SceneManager.sceneLoaded -= loading;

				Assert.Equal(ApplicationState.STABLE, context.GetModel<ApplicationModel>().applicationState);
				Assert.Equal(new[] { "StoreScene", "StableScene" }, loaded);
			}
		}

		[Fact]
		public void LosingTheFocusTellsTheApplicationAndPausesTheServices()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				List<bool> focus = new List<bool>();
				context.GetModel<ApplicationModel>().applicationFocusChanged.Bind(focus.Add);

				context.OnApplicationFocus(false);

				Assert.Equal(new[] { false }, focus);
				Assert.True(context.GetService<Prisaro.Service.LoadAssetService>().paused);
				context.OnApplicationFocus(true);
				Assert.False(context.GetService<Prisaro.Service.LoadAssetService>().paused);
			}
		}

		[Fact]
		public void ThePlayerNameTheHorseNameAndTheGenderAreSavedOnTheServer()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				GameServer.Player player = host.server.game.players[0];
				Horse horse = context.GetModel<HorsesModel>().GetCurrentHorse();

				context.dispatcher.Dispatch(new UserEvent(UserEvent.SET_PLAYER_NAME, "Ada"));
				context.dispatcher.Dispatch(new HorseEvent(HorseEvent.SET_HORSE_NAME, horse, "Comet"));
				context.dispatcher.Dispatch(new GenderEvent(GenderEvent.CHANGE_GENDER, 1));

				Assert.True(host.RunUntil(() => (string)player.profile["name"] == "Ada" && player.horses[0].name == "Comet" && (int)player.profile["gender"] == 1));
				UserModel user = context.GetModel<UserModel>();
				Assert.Equal("Ada", user.playerName);
				Assert.Equal(1, user.genderId);
				Assert.Equal("Comet", horse.name);
			}
		}

		[Fact]
		public void AnAnimatedSequenceStartsAndStops()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				AnimatedSequenceModel sequence = context.GetModel<AnimatedSequenceModel>();

				context.dispatcher.Dispatch(new MVCEvent<AnimatedSequenceEnum>(AnimatedSequenceEvent.START_SEQUENCE, AnimatedSequenceEnum.INTRO));
				Assert.Equal(AnimatedSequenceEnum.INTRO, sequence.currentAnimation);

				context.dispatcher.Dispatch(new MVCEvent(AnimatedSequenceEvent.STOP_SEQUENCE));
				Assert.Equal(AnimatedSequenceEnum.NONE, sequence.currentAnimation);
			}
		}
	}
}
