using System.Collections.Generic;
using System.Reflection;
using Assets.Source;
using Assets.Source.Mediator.GUI.Tutorial;
using Assets.Source.Type.Enum;
using Prisaro.Context;
using Prisaro.Mediator;
using Prisaro.Model;
using QuestTool.Enum;
using QuestTool.Type;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class QuestTests
	{
		private static T View<T>(string name) where T : Component, new()
		{
			GameObject view = new GameObject(name);
			view.SetActive(false);
			return view.AddComponent<T>();
		}

		private static T Show<T>(T mediator) where T : Component
		{
			mediator.gameObject.SetActive(true);
			EngineLoop.Frame();
			return mediator;
		}

		private static RectTransform Rect(GameObject owner, float x, float y, float size)
		{
			RectTransform rect = owner.AddComponent<RectTransform>();
			rect.position = new Vector3(x, y, 0f);
			rect.sizeDelta = new Vector2(size, size);
			return rect;
		}

		private static void SetSerialized(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private static StoryQuest MainQuest(int id, QuestState state)
		{
			StoryQuest quest = new StoryQuest();
			quest.mainQuestId = id;
			quest.state = state;
			return quest;
		}

		[Fact]
		public void WhileATutorialQuestRunsItsMasksLetThroughOnlyWhatTheyMaskAndItsWatcherSeesTheWatchedUIUsed()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				QuestModel quests = context.GetDuplicate<QuestModel>((int)context.sceneId);
				UIModel ui = context.GetModel<UIModel>();
				quests.mainQuestActive = MainQuest(2, QuestState.RUNNING);

				TutorialUIMaskMediator masked = View<TutorialUIMaskMediator>("Speed buttons");
				masked.questId = 3;
				masked.button = new GameObject("Speed up").AddComponent<Button>();
				Show(masked);
				Assert.False(masked.button.interactable);

				CanvasRaycastMaskMediator speedUp = View<CanvasRaycastMaskMediator>("Speed up mask");
				speedUp.interactiveId = InteractiveUIEnum.SPEED_UP_BUTTON;
				speedUp.masks.Add(Rect(speedUp.gameObject, 100f, 100f, 40f));
				TutorialCanvasMaskMediator canvas = View<TutorialCanvasMaskMediator>("HUD");
				Show(speedUp);
				Show(canvas);
				Assert.True(canvas.IsRaycastLocationValid(new Vector2(500f, 500f), null));

				quests.mainQuestActive = MainQuest(3, QuestState.WAITING);
				quests.mainQuestActive.state = QuestState.RUNNING;
				ui.ActiveLockUI(InteractiveUIEnum.SPEED_UP_BUTTON);

				Assert.True(masked.button.interactable);
				Assert.True(canvas.IsRaycastLocationValid(new Vector2(110f, 90f), null));
				Assert.False(canvas.IsRaycastLocationValid(new Vector2(500f, 500f), null));

				TutorialUIWatcherMediator watcher = View<TutorialUIWatcherMediator>("Speed up");
				Rect(watcher.gameObject, 100f, 100f, 40f);
				Show(watcher);
				List<bool> used = new List<bool>();
				watcher.Bind(used.Add);
				EngineLoop.Touch(new Vector2(500f, 500f));
				EngineLoop.Frame();
				Assert.Empty(used);
				EngineLoop.Touch(new Vector2(105f, 95f));
				EngineLoop.Frame();
				Assert.Equal(new[] { true }, used);
			}
		}
	}
}
