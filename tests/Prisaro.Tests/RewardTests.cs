using System;
using System.Reflection;
using Assets.Source.Type.Enum;
using Ownion.Event;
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
