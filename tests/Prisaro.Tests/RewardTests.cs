using System;
using System.Collections.Generic;
using Assets.Source.View.GUI.Achievement;
using Assets.Source.View.Layout;
using System.Reflection;
using Assets.Source.Type.Enum;
using Json.Parser;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.View;
using Assets.Source.View;
using Assets.Source.View.Map;
using UIManager.InputSystem;
using UnityEngine;
using UnityEngine.UI;
using Prisaro.Type;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class RewardTests
	{
		private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// A view as the scene holds it: the mediator on an object, each of its unset scene references an object of its own.
		internal static T Put<T>(GameObject view) where T : Component, new()
		{
			return Put<T>(view, null);
		}

		internal static T Put<T>(GameObject view, Action<T> setup) where T : Component, new()
		{
			view.SetActive(false);
			T mediator = view.AddComponent<T>();
			Fill(mediator, 2);
			if (setup != null)
			{
				setup(mediator);
			}
			view.SetActive(true);
			return mediator;
		}

		private static void Fill(Component part, int depth)
		{
			for (System.Type type = part.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(FIELDS))
				{
					System.Type fieldType = field.FieldType;
					if (field.GetValue(part) != null || field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
					{
						continue;
					}
					if (fieldType == typeof(GameObject))
					{
						field.SetValue(part, new GameObject(field.Name));
					}
					else if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && fieldType != typeof(Transform) && depth > 0)
					{
						GameObject made = new GameObject(field.Name);
						made.SetActive(false);
						Component madePart = made.AddComponent(fieldType);
						Fill(madePart, depth - 1);
						made.SetActive(true);
						field.SetValue(part, madePart);
					}
					else if ((typeof(ScriptableObject).IsAssignableFrom(fieldType) || fieldType.IsSerializable) && fieldType.IsClass && !fieldType.IsAbstract && fieldType.GetConstructor(System.Type.EmptyTypes) != null)
					{
						field.SetValue(part, Activator.CreateInstance(fieldType));
					}
				}
			}
		}

		// Rows of a list as the scene holds them under its mediator.
		private static List<T> Rows<T>(Component list, int count) where T : Component, new()
		{
			List<T> rows = new List<T>();
			for (int i = 0; i < count; i++)
			{
				GameObject row = new GameObject("Row " + i);
				row.transform.SetParent(list.transform);
				rows.Add(Put<T>(row));
			}
			return rows;
		}

		private static PaginationBulletLayout Pagination(object mediator)
		{
			PaginationBulletLayout pagination = GameHost.Field<PaginationBulletLayout>(mediator, "_paginationBulletLayout");
			pagination.bulletPrefab = new GameObject("Bullet");
			pagination.bulletPrefab.AddComponent<Image>();
			return pagination;
		}

		private static void Swipe(float deltaY)
		{
			InputEngine.instance.Press(new Vector2(10f, 100f));
			InputEngine.instance.Move(new Vector2(10f, 100f + deltaY));
			InputEngine.instance.Release(new Vector2(10f, 100f + deltaY));
		}

		internal static void ChangeState(MainContext context, ApplicationState state)
		{
			context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, state));
			EngineLoop.Frame();
		}

		// A HUD button that changes the application state, as the UI scene holds it; the player presses the object returned
		internal static GameObject StateButton<T>(ApplicationState state) where T : ApplicationStateButtonMediator, new()
		{
			T button = Put<T>(new GameObject(state + " button"), mediator => mediator.state = state);
			return GameHost.Wire(button.gameObject.AddComponent<Button>(), button.OnClick);
		}

		// Each host is a new install of the game: the cross rewards not yet checked, no rating asked.
		private static void NewInstall()
		{
			typeof(Prisaro.Context.Extension.CrossRewardExtention).GetField("_alreadyDispatchAtStart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			PlayerPrefs.SetInt(Prisaro.Controller.CheckRatingPopupController.PREF_RATING_STARTS, 0);
			PlayerPrefs.SetInt(Prisaro.Controller.CheckRatingPopupController.PREF_RATING_ANSWERED, 0);
		}

		// The map's scenes hold the challenge and puzzle-piece managers, which end the loading.
		internal static void PutManagers()
		{
			QuestTests.Challenges();
			new GameObject("Puzzle pieces").AddComponent<PuzzlePieceManagerMediator>();
		}

		private static MainContext LoadMapScenes(GameHost host)
		{
			NewInstall();
			MainContext context = host.EnterMap();
			PutManagers();
			Assert.True(host.RunUntil(() => context.GetModel<StartingApplicationModel>().state == ModelState.READY));
			return context;
		}

		[Fact]
		public void OnceTheMapIsLoadedTheStartQueueGivesTheDailyRewardTheCrossRewardsAndCountsTheDuplicatedItems()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.crossRewards[0] = new GameServer.PlayerCrossReward() { questId = 0, code = "A1", endDate = GameServer.Game.now + 3600 };
				player.items[2001] = 3;

				MainContext context = LoadMapScenes(host);

				Assert.Equal(340, player.softCurrency);
				Assert.Equal(340, context.GetModel<CurrencyModel>().softCurrency);
				Assert.Equal(0, context.GetModel<DailyRewardModel>().dailyRewardCollectedDay);
				Assert.Equal("A1", context.GetModel<CrossRewardModel>().questIdCrossRewards[0].code);
				Assert.Equal(2, context.GetService<Prisaro.Service.DuplicatedItemsService>().duplicatedItemCount);
			}
		}

		[Fact]
		public void AchievementsAreListedWithTheirProgressByPageAndADoneOneIsClaimed()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.metrics[0] = 7;
				player.metrics[14] = 3;
				MainContext context = host.EnterMap();
				// the game's data holds three achievements: three more make a second page
				for (int id = 4; id <= 6; id++)
				{
					JSON more = new JSON() { serialized = "{ \"id\": " + id + ", \"metric\": 25, \"name\": \"MORE_" + id + "\", \"description\": [\"A\", \"B\", \"C\"], \"requirements\": [2, 5, 10], \"rewards\": [5, 10, 20] }" };
					context.GetModel<AchievementModel>().achievements.Add(Prisaro.Parser.AchievementParser.Parse(more));
				}
				GameObject view = new GameObject("Achievements");
				AchievementMediator achievements = Put<AchievementMediator>(view, delegate(AchievementMediator mediator) { Pagination(mediator); });
				List<AchievementElementView> rows = Rows<AchievementElementView>(achievements, 5);
				EngineLoop.Frame();

				ChangeState(context, ApplicationState.ACHIEVEMENT);

				Assert.True(achievements.root.activeSelf);
				Assert.Equal("5/5", rows[0].progressText.text);
				Assert.True(rows[0].claimButton.interactable);
				Assert.Equal("3/10", rows[1].progressText.text);
				Assert.False(rows[1].claimButton.interactable);
				PaginationBulletLayout pagination = GameHost.Field<PaginationBulletLayout>(achievements, "_paginationBulletLayout");
				Assert.Equal(2, pagination.transform.GetComponentsInChildren<Image>().Length);

				EngineLoop.Press(rows[0].claimButton.gameObject);
				Assert.Equal("7/25", rows[0].progressText.text);
				Assert.False(rows[0].claimButton.interactable);
				Assert.True(host.RunUntil(() => context.GetModel<CurrencyModel>().hardCurrency == 17));
				Assert.Equal(0, player.achievementLevels[1]);

				Swipe(80f);
				achievements.RefreshAchievements();
				Assert.Equal(pagination.selectedColor, pagination.transform.GetChild(1).GetComponent<Image>().color);
				Assert.Equal("MORE_6", rows[0].nameText.text);
				Assert.False(rows[1].container.activeSelf);
			}
		}

		[Fact]
		public void TheTrophyButtonOpensThePopupWhosePanelListsTheTrophiesAndCountsThem()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.metrics[0] = 25;
				player.metrics[14] = 60;
				MainContext context = host.EnterMap();
				context.GetModel<UserModel>().playerName = "Ada";
				TrophyPopup popup = Put<TrophyPopup>(new GameObject("Trophy popup"), delegate(TrophyPopup view) { view.nameId = Prisaro.Type.Enum.PopUpNames.TROPHY; });
				popup.root.SetActive(false);
				popup._trophyPannelRoot.transform.SetParent(popup.root.transform);
				TrophyPanel panel = Put<TrophyPanel>(popup._trophyPannelRoot, delegate(TrophyPanel mediator) { Pagination(mediator); });
				List<TrophyElementView> rows = Rows<TrophyElementView>(panel, 5);
				TrophyButtonMediator button = Put<TrophyButtonMediator>(new GameObject("Trophy button"));
				EngineLoop.Frame();
				Assert.Equal("", GameHost.Field<Text>(panel, "_totalTrophyText").text);

				EngineLoop.Press(GameHost.Wire(button.gameObject.AddComponent<Button>(), button.OnClick));
				EngineLoop.Frame();

				Assert.Same(popup, UIManager.PopupManager.instance.GetCurrentView());
				Assert.True(popup.root.activeSelf);
				Assert.Equal("6", GameHost.Field<Text>(panel, "_totalTrophyText").text);
				Assert.Equal("2", rows[0].scoreText.text);
				Assert.Equal("4", rows[1].scoreText.text);
				Assert.Equal("0", rows[2].scoreText.text);
				Assert.False(rows[3].container.activeSelf);
				EngineLoop.Press(rows[1].toolTipButton.gameObject);
				ToolTipView toolTip = GameHost.Field<ToolTipView>(panel, "_trophyToolTipView");
				Assert.True(toolTip.gameObject.activeSelf);
				Assert.Same(rows[1].toolTipAnchor, toolTip.anchorGo);
			}
		}

		[Fact]
		public void TheLeaderboardDropdownOffersTheWorldScores()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				LeaderboardFilterDropdownMediator filter = Put<LeaderboardFilterDropdownMediator>(new GameObject("Leaderboard filter"), delegate(LeaderboardFilterDropdownMediator mediator) { GameHost.Field<OwnionLang.Type.TranslationTuple>(mediator, "_worldLeaderboardTranslation").key = "World"; });
				EngineLoop.Frame();
				Assert.Equal(new[] { "WORLD" }, GameHost.Field<List<string>>(filter.GetComponent<Dropdown>(), "_options"));
			}
		}

		private static StandardPopup Popup(Prisaro.Type.Enum.PopUpNames id)
		{
			return Put<StandardPopup>(new GameObject(id.ToString()), delegate(StandardPopup view) { view.nameId = id; });
		}

		[Fact]
		public void VideosAndTheOfferwallCloseAtOnceAndTheDailyAndShopVideosGiveTheirRewardsTheShopsUpToItsDailyCount()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				MainContext context = host.EnterMap();
				CurrencyModel currency = context.GetModel<CurrencyModel>();
				Popup(Prisaro.Type.Enum.PopUpNames.VIDEO_REWARDED_LOADED);
				StandardPopup gain = Popup(Prisaro.Type.Enum.PopUpNames.VIDEO_REWARD_GAIN);
				new GameObject("ContentText").AddComponent<Text>().transform.SetParent(gain.transform);
				StandardPopup locked = Popup(Prisaro.Type.Enum.PopUpNames.VIDEO_REWARD_LOCKED);
				DailyVideoRewardedButtonMediator daily = Put<DailyVideoRewardedButtonMediator>(new GameObject("Daily video"));
				ShopVideoRewardedButtonMediator shop = Put<ShopVideoRewardedButtonMediator>(new GameObject("Shop video"), delegate(ShopVideoRewardedButtonMediator mediator)
				{
					OwnionLang.Type.TranslationTuple gems = GameHost.Field<OwnionLang.Type.TranslationTuple>(mediator, "_gemmsGainTranlsation");
					gems.file = "UI/VideoReward";
					gems.key = "SHOP_VIDEO_REWARD_GEMS_GAIN";
				});
				Button shopButton = GameHost.Field<Button>(shop, "_button");
				GameHost.Wire(shopButton, shop.OnClickShowVideo);
				EngineLoop.Frame();

				EngineLoop.Press(GameHost.Wire(GameHost.Field<Button>(daily, "_button"), daily.OnClickShowVideo));
				Assert.True(host.RunUntil(() => player.hardCurrency == 17));
				Assert.Equal(17, currency.hardCurrency);
				Assert.False(GameHost.Field<Button>(daily, "_button").interactable);
				Assert.Same(gain, UIManager.PopupManager.instance.GetCurrentView());
				EngineLoop.Press(gain.validationButton.gameObject);
				for (int i = 1; i <= 3; i++)
				{
					EngineLoop.Press(shopButton.gameObject);
					Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == gain && player.videoRewardedShown == i));
					Assert.Equal("You won 2 gems!", gain.GetComponentInChildren<Text>().text);
					Assert.False(shopButton.interactable);
					EngineLoop.Press(gain.validationButton.gameObject);
					Assert.True(shopButton.interactable);
					Assert.Equal(17 + 2 * i, currency.hardCurrency);
				}
				Assert.True(host.RunUntil(() => player.hardCurrency == 23 && player.videoRewardedShown == 3));

				EngineLoop.Press(shopButton.gameObject);
				Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == locked));
				Assert.Equal(23, currency.hardCurrency);
				daily = Put<DailyVideoRewardedButtonMediator>(new GameObject("Daily video, the same day"));
				EngineLoop.Frame();
				EngineLoop.Press(GameHost.Wire(GameHost.Field<Button>(daily, "_button"), daily.OnClickShowVideo));
				Assert.True(host.RunUntil(() => UIManager.PopupManager.instance.GetCurrentView() == gain));
				StoreTests.AnsweredAll(host, context);
				Assert.Equal(23, player.hardCurrency);
				EngineLoop.Press(gain.validationButton.gameObject);

				StandardPopup offerwallClosed = Popup(Prisaro.Type.Enum.PopUpNames.OFFERWALL_CLOSED);
				OfferwallButtonMediator offerwall = Put<OfferwallButtonMediator>(new GameObject("Offerwall"));
				EngineLoop.Frame();
				EngineLoop.Press(GameHost.Wire(GameHost.Field<Button>(offerwall, "_button"), offerwall.OnClickShowVideo));
				Assert.Same(offerwallClosed, UIManager.PopupManager.instance.GetCurrentView());
				EngineLoop.Press(offerwallClosed.validationButton.gameObject);
				Assert.True(GameHost.Field<Button>(offerwall, "_button").interactable);
			}
		}

		[Fact]
		public void OpeningTheAchievementsSavesTheUnsavedMetricsSoThatAnAchievementTheyReachCanBeClaimed()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.metrics[0] = 3;
				MainContext context = host.EnterMap();
				AchievementMediator achievements = Put<AchievementMediator>(new GameObject("Achievements"), delegate(AchievementMediator mediator) { Pagination(mediator); });
				List<AchievementElementView> rows = Rows<AchievementElementView>(achievements, 5);
				EngineLoop.Frame();
				System.Type metricEvent = typeof(AchievementMediator).Assembly.GetType("Prisaro.Event.UpdateMetricEvent");
				context.dispatcher.Dispatch((MVCEvent)Activator.CreateInstance(metricEvent, (int)metricEvent.GetField("ADD").GetValue(null), 2, Prisaro.Type.Enum.MetricEnum.GROOM_OWNED_HORSES));
				Assert.True(context.GetModel<PlayerMetricModel>().dirty);

				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.ACHIEVEMENT));

				Assert.False(context.GetModel<PlayerMetricModel>().dirty);
				Assert.Equal("5/5", rows[0].progressText.text);
				Assert.True(rows[0].claimButton.interactable);
				Assert.True(host.RunUntil(() => player.metrics[0] == 5));
				EngineLoop.Press(rows[0].claimButton.gameObject);
				Assert.True(host.RunUntil(() => player.achievementLevels.ContainsKey(1)));
			}
		}

		// The cross rewards' tab as the scene holds it, with its rows.
		private static List<CrossRewardElementView> CrossRewardRows(out CrossRewardMediator panel)
		{
			panel = Put<CrossRewardMediator>(new GameObject("Cross rewards"), delegate(CrossRewardMediator mediator)
			{
				Pagination(mediator);
				GameHost.Field<OwnionLang.Type.TranslationTuple>(mediator, "_activationCodeTranslation").key = "Code {:activationCode}";
			});
			List<CrossRewardElementView> rows = Rows<CrossRewardElementView>(panel, 5);
			EngineLoop.Frame();
			return rows;
		}

		[Fact]
		public void OnlyTheCrossRewardsWithACodeNotYetExpiredAreListedOnEachMapOfTheRun()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.crossRewards[0] = new GameServer.PlayerCrossReward() { questId = 0, code = "A1", endDate = GameServer.Game.now + 600 };
				player.crossRewards[1] = new GameServer.PlayerCrossReward() { questId = 1, code = "B2", endDate = GameServer.Game.now - 60 };
				MainContext first = LoadMapScenes(host);

				CrossRewardMediator panel;
				List<CrossRewardElementView> rows = CrossRewardRows(out panel);

				Assert.True(rows[0].container.activeSelf);
				Assert.Equal("Code A1", rows[0].activationCodeText.text);
				Assert.False(rows[1].container.activeSelf);
				EngineLoop.Press(rows[0].toolTipButton.gameObject);
				Assert.Same(rows[0].toolTipAnchor, GameHost.Field<ToolTipView>(panel, "_toolTipView").anchorGo);

				ResetMediator reload = Put<ResetMediator>(new GameObject("Reload"));
				EngineLoop.Press(GameHost.Wire(reload.gameObject.AddComponent<Button>(), reload.ReloadScene));
				Assert.True(host.RunUntil(() => host.mainContext != first && host.mainContext.GetService<Prisaro.Service.NetworkService>().paused));
				PutManagers();
				Assert.True(host.RunUntil(() => host.mainContext.GetModel<StartingApplicationModel>().state == ModelState.READY));
				rows = CrossRewardRows(out panel);
				Assert.Equal("Code A1", rows[0].activationCodeText.text);
				Assert.False(rows[1].container.activeSelf);
			}
		}

		// One start of a returning player with the rating popup in its scene; tells whether the popup asked, answered by
		// the given button. The player is in game once the start queue has run, not while the popup asks.
		private static bool StartAnswering(Func<RatingGamePopup, Button> answer)
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer();
				MainContext context = host.EnterMap();
				ApplicationModel application = context.GetModel<ApplicationModel>();
				RatingGamePopup rating = Put<RatingGamePopup>(new GameObject("Rating popup"), delegate(RatingGamePopup view) { view.nameId = Prisaro.Type.Enum.PopUpNames.RATING_GAME; });
				rating.root.SetActive(false);
				EngineLoop.Frame();
				PutManagers();
				StartingApplicationModel start = context.GetModel<StartingApplicationModel>();
				Assert.True(host.RunUntil(() => start.state == ModelState.READY || rating.root.activeSelf));
				bool asked = rating.root.activeSelf;
				if (asked)
				{
					Assert.Equal(ApplicationState.PRELOADING, application.applicationState);
					EngineLoop.Press(answer(rating).gameObject);
					Assert.True(host.RunUntil(() => start.state == ModelState.READY));
				}
				Assert.Equal(ApplicationState.IN_GAME, application.applicationState);
				return asked;
			}
		}

		[Fact]
		public void TheRatingPopupPutOffIsAskedAgainAtTheNextStartAndNeverOnceRefused()
		{
			NewInstall();
			PlayerPrefs.SetInt(Prisaro.Controller.CheckRatingPopupController.PREF_RATING_STARTS, 2);
			Assert.True(StartAnswering(delegate(RatingGamePopup popup) { return popup.cancelButton; }));
			Assert.True(StartAnswering(delegate(RatingGamePopup popup) { return popup.blockPopupButton; }));
			Assert.False(StartAnswering(delegate(RatingGamePopup popup) { return popup.validationButton; }));
		}

		[Fact]
		public void HiddenCollectiblesShowWhatWasCollectedSinceTheResetWithTheTimeLeftOnTheMapAndTheWorldMap()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				int now = GameServer.Game.now;
				player.hiddenCollectibles[101] = now - 60;
				player.hiddenCollectibles[104] = now - 30;
				player.hiddenCollectibles[102] = now - 2 * 86400;
				MainContext context = host.EnterMap();
				context.dispatcher.Dispatch(new MVCEvent<int>(MapEvent.UPDATE_MAP_PREVIEW, (int)MapEnum.COAST));

				HiddenCollectibleInfoMediator info = Put<HiddenCollectibleInfoMediator>(new GameObject("Hidden collectibles"));
				EngineLoop.Frame();
				ChangeState(context, ApplicationState.MAP);

				Assert.Equal("2", GameHost.Field<Text>(info, "_collectCountCurrentText").text);
				Assert.Equal("/5", GameHost.Field<Text>(info, "_collectCountTotalText").text);
				Assert.Equal("x250", GameHost.Field<Text>(info, "_rewardText").text);
				int left = now - now % 86400 + 86400 - Timestamp.now;
				Assert.Equal(UIManager.StringFormatter.GetHMFormatedTime(left), GameHost.Field<Text>(info, "_timeLeftText").text);
				Assert.True(GameHost.Field<GameObject>(info, "_timeLeftLabel").activeSelf);

				GameObject prefab = new GameObject("Hidden collectibles of a map");
				Put<HiddenCollectibleInfoWorldMapView>(prefab);
				HiddenCollectibleInfoWorldMapMediator worldMap = Put<HiddenCollectibleInfoWorldMapMediator>(new GameObject("Coast on the world map"), delegate(HiddenCollectibleInfoWorldMapMediator mediator)
				{
					GameHost.SetSerialized(mediator, "_mapEnum", MapEnum.COAST);
					GameHost.SetSerialized(mediator, "_hiddenCollectibleInfoWorldMapPrefab", prefab);
				});
				EngineLoop.Frame();
				ChangeState(context, ApplicationState.WORLD_MAP);

				HiddenCollectibleInfoWorldMapView shown = worldMap.GetComponentInChildren<HiddenCollectibleInfoWorldMapView>();
				Assert.Equal("2/5", shown.countText.text);
				Assert.False(shown.completed.activeSelf);

				// a day gone by since the reset that the model knows: what was collected before counts for nothing
				context.GetModel<HiddenCollectibleModel>().hiddenCollectibleResetTimeStamp -= 86400 + 60;
				ChangeState(context, ApplicationState.MAP);
				Assert.Equal("0", GameHost.Field<Text>(info, "_collectCountCurrentText").text);
			}
		}
	}
}
