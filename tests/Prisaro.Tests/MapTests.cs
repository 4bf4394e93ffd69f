using System.Collections.Generic;
using Assets.Source.Type.Enum;
using Assets.Source.View.Map;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class MapTests
	{
		// The world map as the UI scene holds it: its panel, the map image and the player's cursor on it.
		private static MapMediator WorldMap()
		{
			GameObject view = new GameObject("World map");
			view.AddComponent<RectTransform>().sizeDelta = new Vector2(600f, 800f);
			return RewardTests.Put<MapMediator>(view, delegate(MapMediator mediator)
			{
				mediator.map.AddComponent<Image>();
				mediator.map.AddComponent<RectTransform>().sizeDelta = new Vector2(1026f, 1026f);
				mediator.playerCursor.AddComponent<RectTransform>();
			});
		}

		private static List<T> Icons<T>(MapMediator map) where T : MapIconView
		{
			List<T> icons = new List<T>();
			foreach (T icon in map.map.GetComponentsInChildren<T>())
			{
				icons.Add(icon);
			}
			return icons;
		}

		[Fact]
		public void TheMapShowsTheIconsOfThePlacesThePlayerHasSeenAndPreviewsAnotherMapWhereAFastTravelArrives()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.visibleActivities[0] = new List<int> { ActivityVisibilityOffsetEnum.CHALLENGE + 4, ActivityVisibilityOffsetEnum.PANORAMA_POINT + 1,
					ActivityVisibilityOffsetEnum.PANORAMA_POINT + 2, ActivityVisibilityOffsetEnum.HIDDEN + 2, ActivityVisibilityOffsetEnum.PADDOCK,
					ActivityVisibilityOffsetEnum.PERSONNALITY_STAMP + 6 };
				player.visibleActivities[1] = new List<int> { ActivityVisibilityOffsetEnum.PANORAMA_POINT + 2, ActivityVisibilityOffsetEnum.HIDDEN + 1 };
				MainContext context = host.EnterMap();
				MapMediator map = WorldMap();
				GuideToCustomPlacePopup guide = Popup<GuideToCustomPlacePopup>(PopUpNames.CUSTOM_PLACE_GUIDE);
				StandardPopup confirmation = Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION);
				GameObject button = RewardTests.StateButton<ApplicationStateButtonMediator>(ApplicationState.MAP);
				Button worldMap = new GameObject("World map button").AddComponent<Button>();
				worldMap.onClick.AddListener(map.DisplayWorldMap);
				Animator transition = GameHost.Unique<Animator, UIManager.AnimatedUIElement>("Menu transition", AnimatedUIEnum.TRANSITION_MENU_TO_MENU);
				GameHost.Field<Dictionary<string, string[]>>(transition, "_states")["Play"] = new[] { "Base Layer.TransitionIn" };
				EngineLoop.Frame();

				EngineLoop.Press(button);
				EngineLoop.Frame();

				Assert.True(map.background.activeSelf);
				Assert.Equal(4, Icons<ChallengeMapIconView>(map)[0].challenge.uid);
				Assert.Equal(new Vector2(120f, 0f), Icons<ChallengeMapIconView>(map)[0].GetComponent<RectTransform>().anchoredPosition);
				Assert.Equal(2, Icons<PanoramaIconView>(map).Count);
				Assert.Single(Icons<HiddenIconView>(map));
				Assert.Equal(new Vector2(40f, 20f), Icons<HiddenIconView>(map)[0].GetComponent<RectTransform>().anchoredPosition);
				Assert.Equal(new Vector2(0f, 240f), Icons<TrainerIconView>(map)[0].GetComponent<RectTransform>().anchoredPosition);
				Assert.Single(Icons<CustomPlaceIconView>(map));
				Assert.NotNull(Icons<CustomPlaceIconView>(map)[0].GetComponent<MarkerButtonMediator>());
				Assert.True(map.playerCursor.activeSelf);
				Assert.Equal(0, context.GetModel<MapModel>().previewSceneId);

				EngineLoop.Press(worldMap.gameObject);
				Assert.True(host.RunUntil(() => context.GetModel<ApplicationModel>().applicationState == ApplicationState.WORLD_MAP));
				Assert.False(map.background.activeSelf);
				Assert.Empty(Icons<MapIconView>(map));
				context.dispatcher.Dispatch(new MVCEvent<int>(MapEvent.UPDATE_MAP_PREVIEW, (int)MapEnum.COAST));
				RewardTests.ChangeState(context, ApplicationState.VISIT_MAP);

				Assert.True(host.RunUntil(() => context.GetDuplicate<ActivityModel>(1).state == ModelState.READY));
				Assert.Equal(1, context.GetModel<MapModel>().previewSceneId);
				Assert.Single(Icons<PanoramaIconView>(map));
				Assert.Single(Icons<HiddenIconView>(map));
				Assert.Empty(Icons<ChallengeMapIconView>(map));
				Assert.Empty(Icons<TrainerIconView>(map));
				Assert.False(map.playerCursor.activeSelf);

				EngineLoop.Press(Icons<PanoramaIconView>(map)[0].button.gameObject);
				EngineLoop.Press(guide.fastTravelButton.gameObject);
				EngineLoop.Press(confirmation.validationButton.gameObject);
				Assert.True(host.RunUntil(() => host.mainContext != context && host.mainContext.GetModel<PlayerModel>().state == ModelState.INITIALIZED));
				Assert.Equal(MapEnum.COAST, host.mainContext.sceneId);
				Assert.Equal(new Vector3(-220f, 0f, 100f), host.mainContext.GetModel<PlayerModel>().position);
				Assert.Equal(250, player.softCurrency);
				Assert.Equal(0, context.GetModel<MapModel>().previewSceneId);

				map = WorldMap();
				button = RewardTests.StateButton<ApplicationStateButtonMediator>(ApplicationState.MAP);
				Assert.True(host.RunUntil(() => host.mainContext.GetDuplicate<ActivityModel>(1).state == ModelState.READY));
				EngineLoop.Frame();
				EngineLoop.Press(button);
				EngineLoop.Frame();
				Assert.True(map.background.activeSelf);
				Assert.Single(Icons<PanoramaIconView>(map));
				Assert.Single(Icons<HiddenIconView>(map));
			}
		}

		[Fact]
		public void AfterARideThroughAnExitTheMapScreenOpensWithThatMapsIconsAndClosesToTheRideWhereTheStoreReturnsAndSpeedingUpMovesTheHorse()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.visibleActivities[0] = new List<int> { ActivityVisibilityOffsetEnum.PANORAMA_POINT + 1, ActivityVisibilityOffsetEnum.PANORAMA_POINT + 2 };
				player.visibleActivities[1] = new List<int> { ActivityVisibilityOffsetEnum.PANORAMA_POINT + 2, ActivityVisibilityOffsetEnum.HIDDEN + 1 };
				PlayerPrefs.SetInt(Prisaro.Controller.CheckRatingPopupController.PREF_RATING_ANSWERED, 1);
				List<string> errors = new List<string>();
				Application.LogCallback logged = (message, stack, type) => { if (type == LogType.Error) errors.Add(message); };
				Application.logMessageReceived += logged;
				MainContext context = host.EnterGame();
				SpeedButtonsMediator speedButtons = RidingTests.SpeedButtons();
				GameObject speedUp = GameHost.Wire(speedButtons.buttonSpeedUpButton, speedButtons.SpeedUp);
				foreach (MapEnum destination in new[] { MapEnum.COAST, MapEnum.TUTORIAL })
				{
					QuestTests.Show(QuestTests.Gates(context));
					PlayerModel horse = context.GetModel<PlayerModel>();
					horse.agent.actor.gameObject.transform.position = QuestTests.Exit(context.GetModel<MapModel>()).position - new Vector3(0f, 0f, 12f);
					horse.agent.actor.gameObject.transform.rotation = Quaternion.identity;
					EngineLoop.Press(speedUp);
					context = QuestTests.Arrive(host, context, destination);

					MapMediator map = WorldMap();
					Popup<PSPopupView>(PopUpNames.PS_START);
					speedButtons = RidingTests.SpeedButtons();
					speedUp = GameHost.Wire(speedButtons.buttonSpeedUpButton, speedButtons.SpeedUp);
					GameObject mapButton = RewardTests.StateButton<ApplicationStateButtonMediator>(ApplicationState.MAP);
					GameObject storeButton = RewardTests.StateButton<ApplicationStateButtonMediator>(ApplicationState.STORE);
					GameObject gameButton = RewardTests.StateButton<ApplicationStateButtonMediator>(ApplicationState.IN_GAME);
					ApplicationModel application = context.GetModel<ApplicationModel>();
					Assert.True(host.RunUntil(() => context.GetDuplicate<ActivityModel>((int)destination).state == ModelState.READY && application.applicationState == ApplicationState.IN_GAME));
					EngineLoop.Press(mapButton);
					EngineLoop.Frame();
					Assert.True(map.background.activeSelf);
					Assert.Equal(destination == MapEnum.COAST ? 1 : 2, Icons<PanoramaIconView>(map).Count);
					Assert.Equal(destination == MapEnum.COAST ? 1 : 0, Icons<HiddenIconView>(map).Count);

					EngineLoop.Press(gameButton);
					Assert.True(host.RunUntil(() => application.applicationState == ApplicationState.IN_GAME));
					Assert.False(map.background.activeSelf);
					Assert.True(speedButtons.gameObject.activeSelf);
					EngineLoop.Press(storeButton);
					Assert.True(host.RunUntil(() => application.applicationState == ApplicationState.STORE));
					Assert.False(speedButtons.gameObject.activeSelf);
					EngineLoop.Press(gameButton);
					Assert.True(host.RunUntil(() => application.applicationState == ApplicationState.IN_GAME));
					Assert.True(speedButtons.gameObject.activeSelf);

					horse = context.GetModel<PlayerModel>();
					Vector3 arrival = horse.position;
					EngineLoop.Press(speedUp);
					Assert.True(host.RunUntil(() => Vector3.Distance(horse.position, arrival) > 1f));
					Assert.Empty(errors);
				}
				// the exits found on the way are counted once the game leaves the screen
				context.OnApplicationFocus(false);
				context.OnApplicationFocus(true);
				Assert.True(host.RunUntil(() => player.metrics.ContainsKey((int)MetricEnum.PLAIN_INTEREST_POINTS)));
				Assert.Equal(2, player.metrics[(int)MetricEnum.BEACH_INTEREST_POINTS]);
				Application.logMessageReceived -= logged;
			}
		}

		private static T Popup<T>(PopUpNames id) where T : StandardPopup, new()
		{
			return RewardTests.Put<T>(new GameObject(id.ToString()), delegate(T popup)
			{
				popup.nameId = id;
				popup.root = popup.gameObject;
			});
		}

		[Fact]
		public void AMapIconGuidesToItsPlaceAndTheChallengePopupsFastTravelTeleportsToTheChallenge()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().visibleActivities[0] = new List<int> { ActivityVisibilityOffsetEnum.CHALLENGE + 4, ActivityVisibilityOffsetEnum.PANORAMA_POINT + 1 };
				MainContext context = host.EnterMap();
				GuideToCustomPlacePopup guide = Popup<GuideToCustomPlacePopup>(PopUpNames.CUSTOM_PLACE_GUIDE);
				ChallengePopupView challengePopup = Popup<ChallengePopupView>(PopUpNames.START_CHALLENGE);
				StandardPopup confirmation = Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION);
				MapMediator map = WorldMap();
				EngineLoop.Frame();
				ApplicationModel application = context.GetModel<ApplicationModel>();

				RewardTests.ChangeState(context, ApplicationState.MAP);
				Assert.Empty(Icons<TrainerIconView>(map));
				EngineLoop.Press(Icons<PanoramaIconView>(map)[0].button.gameObject);
				Assert.Same(guide, UIManager.PopupManager.instance.GetCurrentView());
				EngineLoop.Press(guide.validationButton.gameObject);
				Assert.Equal(ApplicationState.IN_GAME, application.applicationState);
				Assert.Equal(new[] { new Vector3(140f, 0f, 140f) }, context.GetModel<NavigationModel>().CurrentObjective().destinations);

				RewardTests.ChangeState(context, ApplicationState.MAP);
				EngineLoop.Press(Icons<ChallengeMapIconView>(map)[0].button.gameObject);
				Assert.Same(challengePopup, UIManager.PopupManager.instance.GetCurrentView());
				EngineLoop.Press(challengePopup.fastTravelButton.gameObject);
				Assert.Same(confirmation, UIManager.PopupManager.instance.GetCurrentView());
				EngineLoop.Press(confirmation.validationButton.gameObject);

				Assert.True(host.RunUntil(() => context.GetModel<PlayerModel>().position == new Vector3(60f, 0f, 10f)));
				Assert.Equal(250, context.GetModel<CurrencyModel>().softCurrency);
				Assert.Equal(ApplicationState.IN_GAME, application.applicationState);
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
			}
		}
		[Fact]
		public void EachMapsScenariesAreReadAtTheStartWithWhatTheServerKeepsCollected()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				int now = GameServer.Game.now;
				player.hiddenCollectibles[1] = now - 60;
				player.hiddenCollectibles[4] = now - 2 * 86400;
				player.hiddenCollectibles[101] = now - 30;
				player.puzzlePieces.Add(202);

				MainContext context = host.EnterMap();

				QuestModel tutorial = context.GetDuplicate<QuestModel>(0);
				Assert.Equal("Lookout", tutorial.panoramaPoints[1].name);
				Assert.Equal(3, tutorial.panoramaPoints[0].cutSceneId);
				Assert.Equal(new Vector3(20f, 10f, 4f), tutorial.stampGates[0].size);
				Assert.Equal(3, tutorial.stampGates[1].points.Count);
				Assert.Equal(QuestTool.Enum.PersonalityStampEnum.VERTIGO, tutorial.stampGates[1].stampMask);
				Assert.Equal("Prefabs/Scenaries/Bridge", tutorial.dependencies[0].postQuestPrefab);
				Assert.Equal(InteractiveUIEnum.SPEED_UP_BUTTON, tutorial.dependencies[1].postUI);
				HiddenCollectibleModel hidden = context.GetModel<HiddenCollectibleModel>();
				Assert.Equal(new[] { 1, 0 }, hidden.GetAllHiddenCollectible(0).ConvertAll(delegate(QuestTool.Scenaries.HiddenCollectible group) { return group.numCollected; }).ToArray());
				Assert.Equal(new[] { 1, 0 }, hidden.GetAllHiddenCollectible(1).ConvertAll(delegate(QuestTool.Scenaries.HiddenCollectible group) { return group.numCollected; }).ToArray());
				Assert.Equal(250, hidden.GetRewardForCollectAllHiddenCollectible(1).softCurrency);
				PuzzlePieceModel puzzle = context.GetModel<PuzzlePieceModel>();
				Assert.Equal(4, puzzle.GetNumPieces(0));
				Assert.Equal(1, puzzle.GetNumCollected(0));
				Assert.Equal(new Vector3(0f, 0f, 150f), puzzle.treasures[0].position);
				Assert.Empty(context.GetDuplicate<QuestModel>(1).panoramaPoints);
			}
		}

		private static void Reach(GameHost host, MainContext context, Vector3 position)
		{
			context.GetModel<PlayerModel>().agent.actor.gameObject.transform.position = position;
			EngineLoop.Frame();
			host.RunUntil(() => context.GetService<Prisaro.Service.NetworkService>().paused);
		}

		private static GameObject Prefab(string name, int parts, params System.Type[] components)
		{
			GameObject prefab = new GameObject(name);
			prefab.AddComponent<Image>();
			for (int i = 0; i < parts; i++)
			{
				GameObject part = new GameObject(name + " " + i);
				foreach (System.Type component in components)
				{
					part.AddComponent(component);
				}
				part.transform.SetParent(prefab.transform);
			}
			return prefab;
		}

		[Fact]
		public void ThePlayerReachingTheLastPuzzlePieceCompletesThePuzzleWhoseTreasureThenStandsOnTheMapToBeCollected()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.puzzlePieces.AddRange(new uint[] { 201, 202, 203 });
				MainContext context = host.EnterMap();
				RewardTests.PutManagers();
				PuzzlePiecePopup popup = RewardTests.Put<PuzzlePiecePopup>(new GameObject("Puzzle popup"), delegate(PuzzlePiecePopup view)
				{
					view.nameId = PopUpNames.PUZZLE_PIECE;
					view.titles = new[] { Prefab("Title", 0) };
					view.orders = new[] { Prefab("Order", 4, typeof(Text), typeof(Image)) };
					view.contents = new[] { Prefab("Content", 4, typeof(Animator)) };
					view.treasures = new[] { Prefab("Treasure", 0) };
				});
				popup.root.SetActive(false);
				popup.treasure.SetActive(false);
				EngineLoop.Frame();

				Reach(host, context, new Vector3(0f, 0f, 150f));
				Assert.Equal(0, context.GetModel<UserModel>().puzzleTreasureCollected);
				Reach(host, context, new Vector3(10f, 0f, -120f));

				Assert.True(popup.treasure.activeSelf);
				Assert.True(popup.root.activeSelf);
				Assert.Equal(4, player.puzzlePieces.Count);
				Assert.Equal(0, popup.currentMapId);
				Assert.Equal(Color.white, popup.rootOrder.transform.GetChild(0).GetChild(3).GetComponent<Text>().color);
				Assert.False(popup.buy.gameObject.activeSelf);

				Reach(host, context, new Vector3(0f, 0f, 150f));
				Assert.Equal(1, context.GetModel<UserModel>().puzzleTreasureCollected);
				Assert.Equal(840, player.softCurrency);
				Assert.Equal(840, context.GetModel<CurrencyModel>().softCurrency);
				Reach(host, context, new Vector3(10f, 0f, -120f));
				Reach(host, context, new Vector3(0f, 0f, 150f));
				Assert.Equal(840, player.softCurrency);
			}
		}

		[Fact]
		public void ThePlayerReachingHiddenCollectiblesCollectsEachOnceForItsRewardAndTheLastOneOfTheMapForTheCollectAllReward()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				int now = GameServer.Game.now;
				player.hiddenCollectibles[1] = now - 60;
				player.hiddenCollectibles[2] = now - 50;
				player.hiddenCollectibles[4] = now - 40;
				MainContext context = host.EnterMap();
				RewardTests.PutManagers();
				StandardPopup popup = Popup<StandardPopup>(PopUpNames.HIDDEN_COLLECTIBLE_INFORMATIVE);
				Text count = new GameObject("Count").AddComponent<Text>();
				count.transform.SetParent(popup.transform);
				popup.RegisterContent();
				EngineLoop.Frame();
				CurrencyModel currency = context.GetModel<CurrencyModel>();

				Reach(host, context, new Vector3(-80f, 0f, -90f));
				Assert.Equal(340, currency.softCurrency);
				Reach(host, context, new Vector3(120f, 0f, 110f));
				Assert.Equal(360, currency.softCurrency);
				Assert.Equal("4/5", count.text);
				Assert.Contains(ActivityVisibilityOffsetEnum.HIDDEN + 2, context.GetDuplicate<ActivityModel>(0).visibleActivity);
				Reach(host, context, new Vector3(0f, 0f, 0f));
				Reach(host, context, new Vector3(120f, 0f, 110f));
				Assert.Equal(360, player.softCurrency);

				Reach(host, context, new Vector3(90f, 0f, -60f));
				Assert.Equal(630, player.softCurrency);
				Assert.Equal(630, currency.softCurrency);
				Assert.Equal("5/5", count.text);
				Assert.True(player.hiddenCollectibles[3] >= now);
				EngineLoop.Press(popup.cancelButton.gameObject);
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
			}
		}
	}
}
