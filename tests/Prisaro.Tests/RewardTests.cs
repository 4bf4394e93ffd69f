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
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class RewardTests
	{
		private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// A view as the scene holds it: the mediator on an object, each of its unset scene references an object of its own.
		private static T Put<T>(GameObject view) where T : Component, new()
		{
			return Put<T>(view, null);
		}

		private static T Put<T>(GameObject view, Action<T> setup) where T : Component, new()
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
				foreach (FieldInfo field in type.GetFields(FIELDS | BindingFlags.DeclaredOnly))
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
						Component made = new GameObject(field.Name).AddComponent(fieldType);
						Fill(made, depth - 1);
						field.SetValue(part, made);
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
			PaginationBulletLayout pagination = Field<PaginationBulletLayout>(mediator, "_paginationBulletLayout");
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

		private static void SetField(object target, string name, object value)
		{
			target.GetType().GetField(name, FIELDS).SetValue(target, value);
		}

		private static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, FIELDS).GetValue(target);
		}

		private static void ChangeState(MainContext context, ApplicationState state)
		{
			context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, state));
			EngineLoop.Frame();
		}

		// The map's scenes hold the challenge and puzzle-piece managers, which end the loading.
		private static MainContext LoadMapScenes(GameHost host)
		{
			typeof(Prisaro.Context.Extension.CrossRewardExtention).GetField("_alreadyDispatchAtStart", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
			MainContext context = host.EnterMap();
			Put<ChallengeManagerMediator>(new GameObject("Challenges"));
			new GameObject("Puzzle pieces").AddComponent<PuzzlePieceManagerMediator>();
			Assert.True(host.RunUntil(() => context.GetModel<StartingApplicationModel>().state == ModelState.READY));
			return context;
		}

		[Fact]
		public void OnceTheMapIsLoadedTheStartQueueGivesTheDailyRewardTheCrossRewardsAndCountsTheDuplicatedItems()
		{
			using (GameHost host = new GameHost())
			{
				host.server.game.data.dailyRewardSoftCurrency[0] = 40;
				host.server.game.data.crossRewards[7] = new GameServer.CrossRewardData();
				GameServer.Player player = host.CreatePlayer();
				player.crossRewards[7] = new GameServer.PlayerCrossReward() { questId = 7, code = "A1", endDate = GameServer.Game.now + 3600 };
				player.items[2001] = 3;

				MainContext context = LoadMapScenes(host);

				Assert.Equal(340, player.softCurrency);
				Assert.Equal(340, context.GetModel<CurrencyModel>().softCurrency);
				Assert.Equal(0, context.GetModel<DailyRewardModel>().dailyRewardCollectedDay);
				Assert.Equal("A1", context.GetModel<CrossRewardModel>().questIdCrossRewards[7].code);
				Assert.Equal(2, context.GetService<Prisaro.Service.DuplicatedItemsService>().duplicatedItemCount);
			}
		}

		[Fact]
		public void AchievementsAreListedWithTheirProgressByPageAndADoneOneIsClaimed()
		{
			using (GameHost host = new GameHost())
			{
				host.server.game.data.achievements[1] = new GameServer.AchievementData(0, new[] { 5, 25, 100 }, new[] { 5, 10, 20 });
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
				PaginationBulletLayout pagination = Field<PaginationBulletLayout>(achievements, "_paginationBulletLayout");
				Assert.Equal(2, pagination.transform.GetComponentsInChildren<Image>().Length);

				rows[0].claimButton.onClick.Invoke();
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
				GameObject panelView = popup._trophyPannelRoot;
				TrophyPanel panel = Put<TrophyPanel>(panelView, delegate(TrophyPanel mediator) { Pagination(mediator); });
				List<TrophyElementView> rows = Rows<TrophyElementView>(panel, 5);
				TrophyButtonMediator button = Put<TrophyButtonMediator>(new GameObject("Trophy button"));
				EngineLoop.Frame();

				button.OnClick();

				Assert.Same(popup, UIManager.PopupManager.instance.GetCurrentView());
				Assert.True(popup.root.activeSelf);
				Assert.Equal("6", Field<Text>(panel, "_totalTrophyText").text);
				Assert.Equal("2", rows[0].scoreText.text);
				Assert.Equal("4", rows[1].scoreText.text);
				Assert.Equal("0", rows[2].scoreText.text);
				Assert.False(rows[3].container.activeSelf);
				rows[1].toolTipButton.onClick.Invoke();
				ToolTipView toolTip = Field<ToolTipView>(panel, "_trophyToolTipView");
				Assert.True(toolTip.gameObject.activeSelf);
				Assert.Same(rows[1].toolTipAnchor, toolTip.anchorGo);
				Assert.Empty(context.GetModel<LeaderboardModel>().scores);
			}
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
				context.GetModel<MapModel>().previewSceneId = (int)MapEnum.COAST;

				HiddenCollectibleInfoMediator info = Put<HiddenCollectibleInfoMediator>(new GameObject("Hidden collectibles"));
				EngineLoop.Frame();
				ChangeState(context, ApplicationState.MAP);

				Assert.Equal("2", Field<Text>(info, "_collectCountCurrentText").text);
				Assert.Equal("/5", Field<Text>(info, "_collectCountTotalText").text);
				Assert.Equal("x250", Field<Text>(info, "_rewardText").text);
				int left = now - now % 86400 + 86400 - Timestamp.now;
				Assert.Equal(UIManager.StringFormatter.GetHMFormatedTime(left), Field<Text>(info, "_timeLeftText").text);
				Assert.True(Field<GameObject>(info, "_timeLeftLabel").activeSelf);

				GameObject prefab = new GameObject("Hidden collectibles of a map");
				Put<HiddenCollectibleInfoWorldMapView>(prefab);
				HiddenCollectibleInfoWorldMapMediator worldMap = Put<HiddenCollectibleInfoWorldMapMediator>(new GameObject("Coast on the world map"), delegate(HiddenCollectibleInfoWorldMapMediator mediator)
				{
					SetField(mediator, "_mapEnum", MapEnum.COAST);
					SetField(mediator, "_hiddenCollectibleInfoWorldMapPrefab", prefab);
				});
				EngineLoop.Frame();
				ChangeState(context, ApplicationState.WORLD_MAP);

				HiddenCollectibleInfoWorldMapView shown = worldMap.GetComponentInChildren<HiddenCollectibleInfoWorldMapView>();
				Assert.Equal("2/5", shown.countText.text);
				Assert.False(shown.completed.activeSelf);
			}
		}
	}
}
