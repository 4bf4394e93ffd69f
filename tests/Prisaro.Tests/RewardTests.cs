using System;
using System.Reflection;
using Assets.Source.Type.Enum;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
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
			bool active = view.activeSelf;
			view.SetActive(false);
			T mediator = view.AddComponent<T>();
			for (System.Type type = typeof(T); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(FIELDS | BindingFlags.DeclaredOnly))
				{
					if (field.GetValue(mediator) != null)
					{
						continue;
					}
					if (field.FieldType == typeof(GameObject))
					{
						field.SetValue(mediator, new GameObject(field.Name));
					}
					else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract && field.FieldType != typeof(Transform))
					{
						field.SetValue(mediator, new GameObject(field.Name).AddComponent(field.FieldType));
					}
				}
			}
			view.SetActive(active);
			return mediator;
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
		public void AHiddenCollectiblesInfoShowsWhatWasCollectedSinceTheResetAndTheTimeLeft()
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
			}
		}
	}
}
