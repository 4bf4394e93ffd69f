using System.Collections.Generic;
using System.Reflection;
using Assets.Source;
using Assets.Source.Asset;
using Assets.Source.Mediator.GUI.Tutorial;
using Assets.Source.Service;
using Assets.Source.Type.Enum.Quest;
using Assets.Source.View.Popup.Components;
using Assets.Source.View.RewardGroup;
using Assets.Source.Type.Enum;
using QuestTool.Scenario;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using DialogTool.Type;
using AvocadowEditor.Tools.NodeEditor;
using OwnionLang.Type;
using Prisaro.Asset;
using Prisaro.Context;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;
using QuestTool.Enum;
using QuestTool.Type;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class QuestTests
	{
		private class Challenge : AbstractChallenge
		{
		}

		private static T Part<T>(string name, GameObject parent) where T : Component, new()
		{
			T part = new GameObject(name).AddComponent<T>();
			part.transform.SetParent(parent.transform);
			return part;
		}

		private static Text Label(string name)
		{
			return new GameObject(name).AddComponent<Text>();
		}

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
				StandardPopup leave = Popup(PopUpNames.CHOICE, "Title");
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
		[Fact]
		public void CutScenesAreInitializedAtTheMapsStartAndPlayedThroughTheirContainer()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				MapModel map = context.GetModel<MapModel>();
				ApplicationModel application = context.GetModel<ApplicationModel>();
				Assert.True(map.cutSceneLoaded);

				QuestTool.CutScenes.CutSceneData data = new QuestTool.CutScenes.CutSceneData();
				data.uid = 3;
				data.name = "Waterfall";
				foreach (float time in new[] { 0f, 0.5f })
				{
					Fentanor.Type.CutSceneKey key = new Fentanor.Type.CutSceneKey();
					key.time = time;
					key.position = new Vector3(time, 2f, 0f);
					data.cutScene.cutSceneKeys.Add(key);
				}
				map.cutSceneRawData.Add(data);
				CutSceneContainerMediator container = View<CutSceneContainerMediator>("Cut scenes");
				container._cameraTemplate = new GameObject("Camera");
				Show(container);
				Assert.Equal("Waterfall", container.transform.GetComponentsInChildren<Transform>(true)[1].gameObject.name);

				context.dispatcher.Dispatch(new MapEvent(MapEvent.PLAY_CUTSCENE, 3, false));
				Assert.Equal(ApplicationState.CUT_SCENE, application.applicationState);
				Assert.True(host.RunUntil(() => application.applicationState == ApplicationState.IN_GAME));
			}
		}
		[Fact]
		public void AtTheMapsStartPlacesGetTheirAgentsOrMarkersAndReachingAnExitLoadsItsMap()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				MapModel map = context.GetModel<MapModel>();
				PlayerModel player = context.GetModel<PlayerModel>();
				ActivityModel activities = context.GetDuplicate<ActivityModel>(map.sceneId);
				QuestTool.Map.WorldMap current = map.CurrentMapGraphNode().Content;
				QuestTool.Map.CustomPlace lookout = new QuestTool.Map.CustomPlace();
				lookout.placeId = 2;
				lookout.marker = current.spawnMarker;
				lookout.position = current.spawnPosition + new Vector3(0f, 0f, 60f);
				current.customPlaces.Add(lookout);
				QuestTool.Map.Access exit = new QuestTool.Map.Access();
				exit.map = 1 - map.sceneId;
				exit.marker = current.spawnMarker;
				exit.position = current.spawnPosition + new Vector3(200f, 0f, 0f);
				QuestTool.Map.Access entry = new QuestTool.Map.Access();
				entry.map = map.sceneId;
				Avocadow.Collections.GraphNode<QuestTool.Map.WorldMap> next = map.GetMapGraphNodeFromSceneId(exit.map);
				map.mapGraph.BindNodes(map.CurrentMapGraphNode(), next, 0, new Prisaro.Collection.Graph.MapEdgeConnection(exit, entry));
				Animator transition = new GameObject("Transition").AddComponent<Animator>();
				transition.NameState("Play", "Base Layer.TransitionIn");
				context.GetModel<UIModel>().animatedUICollection[AnimatedUIEnum.TRANSITION_SCREEN] = transition;
				int agents = player.environment.agents.Count;

				Show(View<AccessManagerMediator>("Access manager"));
				Assert.Equal(agents + 3, player.environment.agents.Count);

				player.agent.actor.gameObject.transform.position = current.spawnPosition;
				Assert.True(host.RunUntil(() => activities.visibleActivity.Contains(ActivityVisibilityOffsetEnum.PADDOCK + map.sceneId)));
				Assert.DoesNotContain(ActivityVisibilityOffsetEnum.CUSTOM_PLACE + map.sceneId * 1000 + 2, activities.visibleActivity);
				player.agent.actor.gameObject.transform.position = lookout.position;
				Assert.True(host.RunUntil(() => activities.visibleActivity.Contains(ActivityVisibilityOffsetEnum.CUSTOM_PLACE + map.sceneId * 1000 + 2)));

				MainContext first = host.mainContext;
				player.agent.actor.gameObject.transform.position = exit.position;
				Assert.True(host.RunUntil(() => host.mainContext != first));
				Assert.Equal((MapEnum)exit.map, host.mainContext.sceneId);
			}
		}
		[Fact]
		public void TheMainQuestsPopupShowsItsRequirementsAndRewardsAndStartingItRunsItsScenario()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
				StoryQuest quest = MainQuest(1, QuestState.WAITING);
				quest.uid = 1;
				quest.mapId = (int)context.sceneId;
				quest.popups = (int)(QuestPopupsState.BEFORE | QuestPopupsState.END);
				quest.questGiver = new QuestGiver(NPCEnum.AGREA, NPCStateEnum.WITH_USER);
				quest.marker = "Markers/Paddock";
				quest.requirements = new StatRequirements(0, 0, 0);
				quest.texts["Title"] = "The lost foal";
				quest.softCurrencyRewards.Add(50);
				quest.hardCurrencyRewards.Add(2);
				quest.itemsIdRewards.Add(-1);
				quest.itemRewards.Add(null);
				quest.preScenario = Scenario(EndScenarioNode.Create());
				quest.scenario = Scenario(EndScenarioNode.Create());
				quest.postScenario = Scenario(EndScenarioNode.Create());
				context.GetDuplicate<QuestModel>((int)context.sceneId).mainQuestActive = quest;
				NPCLibrary npcs = new NPCLibrary();
				NPC agrea = new NPC();
				agrea.npcPrefabPath = "Prefabs/NPC/Walker";
				npcs.npcs.Add(agrea);
				StoryQuestPopup start = Popup<StoryQuestPopup>(PopUpNames.START_QUEST, "Title");
				start.questRequirementsView = Part<QuestRequirementsView>("Requirements", start.gameObject);
				start.questRequirementsView.jumpValue = Label("Jump");
				start.questRequirementsView.speedValue = Label("Speed");
				start.questRequirementsView.staminaValue = Label("Stamina");
				start.questRequirementsView.stampsValue = Label("Stamps");
				start.trainButton = Part<Button>("Train", start.gameObject);
				StoryQuestPopup end = Popup<StoryQuestPopup>(PopUpNames.FINISH_QUEST, "Title");
				end.reward = Part<RewardView>("Reward", end.gameObject);
				end.reward.softCurrencyText = Label("Soft");
				end.reward.hardCurrencyText = Label("Hard");
				end.reward.itemImage = Part<Image>("Item", end.gameObject);
				EngineLoop.Frame();
				GameServer.Player player = host.server.game.players[0];
				int softCurrency = player.softCurrency;

				Button talk = new GameObject("Talk").AddComponent<Button>();
				talk.gameObject.SetActive(false);
				UniqueButtonManager.instance.AddUniqueButton((uint)UniqueButtonId.TALK, talk);
				MainQuestMediator mediator = View<MainQuestMediator>("Main quest");
				mediator.npcLibrary = npcs;
				mediator.exclaMarkTemplate = new GameObject("Exclamation mark");
				Show(mediator);
				Assert.True(host.RunUntil(() => talk.gameObject.activeSelf));
				talk.onClick.Invoke();
				host.RunUntil(() => PopupManager.instance.GetCurrentView() == start);
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
				Assert.Equal("0", start.questRequirementsView.jumpValue.text);
				Assert.True(start.validationButton.gameObject.activeSelf);
				Assert.False(start.trainButton.gameObject.activeSelf);

				start.validationButton.onClick.Invoke();
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == end));
				Assert.Equal(QuestState.SUCCESS, quest.state);
				Assert.Equal("50", end.reward.softCurrencyText.text);
				Assert.Equal("2", end.reward.hardCurrencyText.text);
			}
		}
	}
}
