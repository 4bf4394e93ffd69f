using System.Collections.Generic;
using System.Reflection;
using Assets.Source;
using Assets.Source.Mediator.GUI.Tutorial;
using Assets.Source.Service;
using Assets.Source.Type.Enum;
using QuestTool.Scenario;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using AvocadowEditor.Tools.NodeEditor;
using OwnionLang.Type;
using Prisaro.Asset;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;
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

		private static StandardPopup Popup(PopUpNames id, params string[] texts)
		{
			StandardPopup popup = Popup<StandardPopup>(id, texts);
			EngineLoop.Frame();
			return popup;
		}

		private static T Popup<T>(PopUpNames id, params string[] texts) where T : StandardPopup, new()
		{
			T popup = new GameObject(id.ToString()).AddComponent<T>();
			popup.nameId = id;
			popup.root = popup.gameObject;
			popup.validationButton = new GameObject("Validate").AddComponent<Button>();
			popup.cancelButton = new GameObject("Cancel").AddComponent<Button>();
			foreach (string text in texts)
			{
				new GameObject(text).AddComponent<Text>().transform.SetParent(popup.transform);
			}
			return popup;
		}

		private static TranslationTuple Tuple(string key)
		{
			TranslationTuple tuple = new TranslationTuple();
			tuple.key = key;
			return tuple;
		}

		private static Objective Objective(ObjectiveType type, AbstractQuest quest)
		{
			Objective objective = new Objective(type);
			objective.relatedActivity = quest;
			return objective;
		}

		private static Graph<Nodable> Scenario(params Nodable[] nodes)
		{
			Graph<Nodable> graph = new Graph<Nodable>(true);
			graph.AddNode(new GraphNode<Nodable>(StartScenarioNode.Create()));
			foreach (Nodable node in nodes)
			{
				graph.AddNode(new GraphNode<Nodable>(node));
				graph.BindNodes(graph.Nodes[graph.Nodes.Count - 2], graph.Nodes[graph.Nodes.Count - 1], 0, new NodeConnection(0, 0));
			}
			return graph;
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
		[Fact]
		public void AnActivityIsDoneOneIsCancelledWithTheCancelButtonAndOneIsMadeVisible()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				int map = (int)context.sceneId;
				ActivityModel activities = context.GetDuplicate<ActivityModel>(map);
				GameServer.Player player = host.server.game.players[0];

				context.dispatcher.Dispatch(new ActivityEvent(ActivityEvent.ACTIVITY_DONE, map, 7 + ActivityVisibilityOffsetEnum.CHALLENGE, GrindableActivityType.CHALLENGE));
				Assert.Equal(1, activities.GetActivityDone((int)GrindableActivityType.CHALLENGE));

				context.dispatcher.Dispatch(new ActivityEvent(ActivityEvent.SET_VISIBLE_ACTIVITY, map, 7 + ActivityVisibilityOffsetEnum.CHALLENGE));
				Assert.Contains(7 + ActivityVisibilityOffsetEnum.CHALLENGE, activities.visibleActivity);
				Assert.True(host.RunUntil(() => player.visibleActivities.ContainsKey(map) && player.visibleActivities[map].Contains(7 + ActivityVisibilityOffsetEnum.CHALLENGE)));

				StoryQuest quest = MainQuest(1, QuestState.WAITING);
				context.GetServiceById<ScenarioService>(ScenarioService.STORY_QUEST).StartScenario(Scenario(), quest, new GameObject("Quest giver"));
				context.GetModel<NavigationModel>().AddObjective(Objective(ObjectiveType.STORY_QUEST, quest), true);
				StandardPopup leave = Popup(PopUpNames.LEAVE_ACTIVITIES, "Title");
				CancelActivityButtonMediator cancel = View<CancelActivityButtonMediator>("Cancel activity");
				ActivityTranslations activityTranslations = new ActivityTranslations();
				activityTranslations.QUEST_TUPLE = Tuple("quest");
				BuyingConfirmationTranslations buyingTranslations = new BuyingConfirmationTranslations();
				buyingTranslations.LEAVE_ACTIVITY_TITLE_TUPLE = Tuple("leave the " + ActivityTranslations.ACTIVITY_VAR);
				SetSerialized(cancel, "_activityTranslations", activityTranslations);
				SetSerialized(cancel, "_buyingConfirmationTranslations", buyingTranslations);
				Button button = Show(cancel).GetComponent<Button>();
				Assert.True(button.interactable);

				button.onClick.Invoke();
				Assert.Equal("LEAVE THE QUEST", leave.GetComponentsInChildren<Text>(true)[0].text);
				leave.validationButton.onClick.Invoke();

				Assert.Equal(QuestState.CANCEL, quest.state);
				Assert.Null(PopupManager.instance.GetCurrentView());
			}
		}
	}
}
