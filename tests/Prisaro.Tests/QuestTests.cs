using System.Collections.Generic;
using Assets.Source;
using Assets.Source.Asset;
using Assets.Source.Mediator.GUI.Tutorial;
using Assets.Source.Service;
using Assets.Source.Type.Enum.Quest;
using Assets.Source.View.Popup.Components;
using Assets.Source.View.RewardGroup;
using Assets.Source.Type.Enum;
using Assets.Source.Type.Scenario;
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
using Prisaro.Type;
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

		private static QuestRequirementsView Requirements(GameObject popup)
		{
			QuestRequirementsView requirements = Part<QuestRequirementsView>("Requirements", popup);
			requirements.jumpValue = Label("Jump");
			requirements.speedValue = Label("Speed");
			requirements.staminaValue = Label("Stamina");
			requirements.stampsValue = Label("Stamps");
			return requirements;
		}

		private static RewardView Reward(GameObject popup)
		{
			RewardView reward = Part<RewardView>("Reward", popup);
			reward.softCurrencyText = Label("Soft");
			reward.hardCurrencyText = Label("Hard");
			reward.itemImage = Part<Image>("Item", popup);
			return reward;
		}

		private static T View<T>(string name) where T : Component, new()
		{
			GameObject view = new GameObject(name);
			view.SetActive(false);
			return view.AddComponent<T>();
		}

		internal static T Show<T>(T mediator) where T : Component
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
		public void ANewPlayersTutorialIsStartedItsMasksLetThroughOnlyWhatTheyMaskAndItsEndOffersTheQuestsPackAndCrossReward()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				StoryQuest tutorial = LoadedStoryQuest(context, 0);
				TimedPackPopup pack = StoreTests.Popup<TimedPackPopup>(PopUpNames.TIMED_PACK);
				for (int i = 0; i < 3; i++)
				{
					StoreTests.Part(typeof(TimedPackItemUI)).transform.SetParent(GameHost.Field<Transform>(pack, "_timedPackItemUIRoot"));
				}
				StoreTests.Popup<InAppPurchasePopup>(PopUpNames.IN_APP_PURCHASE_INFORMATIVE);
				Assert.True(tutorial.mandatoryQuest);

				TutorialUIMaskMediator masked = View<TutorialUIMaskMediator>("Speed buttons");
				masked.questId = 0;
				masked.button = new GameObject("Speed up").AddComponent<Button>();
				Show(masked);
				Assert.False(masked.button.interactable);
				CanvasRaycastMaskMediator speedUp = View<CanvasRaycastMaskMediator>("Speed up");
				speedUp.interactiveId = InteractiveUIEnum.SPEED_UP_BUTTON;
				speedUp.rectTransform = Rect(speedUp.gameObject, 100f, 100f, 40f);
				CanvasRaycastMaskMediator speedUpMask = View<CanvasRaycastMaskMediator>("Speed up mask");
				speedUpMask.interactiveId = InteractiveUIEnum.SPEED_UP_BUTTON;
				speedUpMask.masks.Add(Rect(speedUpMask.gameObject, 100f, 100f, 60f));
				TutorialCanvasMaskMediator canvas = View<TutorialCanvasMaskMediator>("HUD");
				Show(speedUp);
				Show(speedUpMask);
				Show(canvas);
				Assert.True(canvas.IsRaycastLocationValid(new Vector2(500f, 500f), null));

				ShowMainQuest(host);
				Assert.True(host.RunUntil(() => tutorial.state == QuestState.RUNNING));
				GameServer.Player player = host.server.game.players[0];
				Assert.True(host.RunUntil(() => (int)player.profile["story_quest_objectives"] == 1 && (int)player.profile["story_quest_state"] == (int)QuestState.RUNNING));
				Assert.True(masked.button.interactable);
				Assert.True(canvas.IsRaycastLocationValid(new Vector2(125f, 100f), null));
				Assert.False(canvas.IsRaycastLocationValid(new Vector2(500f, 500f), null));
				EngineLoop.Touch(new Vector2(125f, 100f));
				EngineLoop.Frame();
				EngineLoop.Frame();
				Assert.Equal(QuestState.RUNNING, tutorial.state);
				EngineLoop.Touch(new Vector2(105f, 95f));
				Assert.True(host.RunUntil(() => tutorial.state == QuestState.SUCCESS));
				Assert.True(canvas.IsRaycastLocationValid(new Vector2(500f, 500f), null));

				LoadedStoryQuest(context, 1);
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == pack));
				Assert.Equal(1, (int)player.profile["story_quest_id"]);
				Assert.True(host.RunUntil(() => context.GetModel<CrossRewardModel>().questIdCrossRewards.ContainsKey(0)));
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
				GameHost.SetSerialized(cancel, "_activityTranslations", activityTranslations);
				GameHost.SetSerialized(cancel, "_buyingConfirmationTranslations", buyingTranslations);
				Button button = Show(cancel).GetComponent<Button>();
				Assert.True(button.interactable);

				EngineLoop.Press(button.gameObject);
				Assert.Equal("LEAVE THE QUEST", leave.GetComponentsInChildren<Text>(true)[0].text);
				EngineLoop.Press(leave.validationButton.gameObject);

				Assert.Equal(QuestState.CANCEL, quest.state);
				Assert.Null(PopupManager.instance.GetCurrentView());
			}
		}

		[Fact]
		public void AtTheMapsStartPlacesGetTheirAgentsOrMarkersAndReachingAnExitLoadsItsMapAtItsEntryUnlessAChallengeIsKept()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				MapModel map = context.GetModel<MapModel>();
				PlayerModel player = context.GetModel<PlayerModel>();
				Transform horse = player.agent.actor.gameObject.transform;
				ActivityModel activities = context.GetDuplicate<ActivityModel>(map.sceneId);
				QuestTool.Map.WorldMap current = map.CurrentMapGraphNode().Content;
				QuestTool.Map.CustomPlace lookout = new QuestTool.Map.CustomPlace();
				lookout.placeId = 2;
				lookout.marker = current.spawnMarker;
				lookout.position = current.spawnPosition + new Vector3(0f, 0f, 60f);
				current.customPlaces.Add(lookout);
				int agents = player.environment.agents.Count;

				Show(Gates(context));
				Assert.Equal(agents + 3, player.environment.agents.Count);

				horse.position = current.spawnPosition;
				Assert.True(host.RunUntil(() => activities.visibleActivity.Contains(ActivityVisibilityOffsetEnum.PADDOCK + map.sceneId)));
				Assert.DoesNotContain(ActivityVisibilityOffsetEnum.CUSTOM_PLACE + map.sceneId * 1000 + 2, activities.visibleActivity);
				horse.position = lookout.position;
				Assert.True(host.RunUntil(() => activities.visibleActivity.Contains(ActivityVisibilityOffsetEnum.CUSTOM_PLACE + map.sceneId * 1000 + 2)));

				ChallengePopupView start = ChallengePopup(PopUpNames.START_CHALLENGE);
				PowerUpsPopup powerUps = Popup<PowerUpsPopup>(PopUpNames.POWER_UP);
				StandardPopup leave = Popup(PopUpNames.LEAVE_ACTIVITIES, "Title");
				Challenges();
				AbstractChallenge challenge = context.GetDuplicate<QuestModel>(map.sceneId).challengeIdToChallenge[4];
				horse.position = challenge.position;
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
				EngineLoop.Press(start.validationButton.gameObject);
				EngineLoop.Press(powerUps.validationButton.gameObject);
				horse.position = Exit(map).position;
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == leave));
				EngineLoop.Press(leave.cancelButton.gameObject);
				Assert.True(host.RunUntil(() => player.position == Entry(map, map.sceneId, MapEnum.COAST).position));
				Assert.Same(context, host.mainContext);
				Assert.Equal(QuestState.RUNNING, challenge.state);
				context.dispatcher.Dispatch(new ActivityEvent(ActivityEvent.CANCEL_ACTIVITIES));
				EngineLoop.Frame();
				horse.position = Exit(map).position;

				MainContext coast = Arrive(host, context, MapEnum.COAST);
				Show(Gates(coast));
				ChallengeManagerMediator coastQuests = Challenges();
				EngineLoop.Frame();
				Assert.Equal(0, coast.GetDuplicate<QuestModel>((int)MapEnum.COAST).stampQuests[0].mapId);
				Assert.Null(coastQuests.GetComponentInChildren<PersonalityStampQuestMediator>());
				coast.GetModel<PlayerModel>().agent.actor.gameObject.transform.position = Exit(coast.GetModel<MapModel>()).position;
				Arrive(host, coast, MapEnum.TUTORIAL);
			}
		}

		internal static AccessManagerMediator Gates(MainContext context)
		{
			Animator transition = GameHost.Unique<Animator, AnimatedUIElement>("Transition", AnimatedUIEnum.TRANSITION_SCREEN);
			GameHost.Field<Dictionary<string, string[]>>(transition, "_states")["Play"] = new[] { "Base Layer.TransitionIn" };
			AccessManagerMediator gates = View<AccessManagerMediator>("Access manager");
			GameHost.SetSerialized(gates, "_activityTranslations", new ActivityTranslations());
			GameHost.SetSerialized(gates, "_buyingConfirmationTranslations", new BuyingConfirmationTranslations());
			return gates;
		}

		internal static QuestTool.Map.Access Exit(MapModel map)
		{
			return map.CurrentMapGraphNode().Content.access.Find(delegate(QuestTool.Map.Access access) { return access.type == QuestTool.Map.AccessType.EXIT; });
		}

		private static QuestTool.Map.Access Entry(MapModel map, int mapId, MapEnum from)
		{
			return map.GetMapGraphNodeFromSceneId(mapId).Content.access.Find(delegate(QuestTool.Map.Access access) { return access.type == QuestTool.Map.AccessType.ENTER && access.map == (int)from; });
		}

		internal static MainContext Arrive(GameHost host, MainContext from, MapEnum destination)
		{
			MapModel map = from.GetModel<MapModel>();
			Assert.Equal((int)destination, Exit(map).map);
			Assert.True(host.RunUntil(() => host.mainContext != from && host.mainContext.GetModel<PlayerModel>().state == Ownion.Model.ModelState.INITIALIZED));
			Assert.Equal(destination, host.mainContext.sceneId);
			Assert.Equal(Entry(map, (int)destination, (MapEnum)map.sceneId).position, host.mainContext.GetModel<PlayerModel>().position);
			return host.mainContext;
		}

		private static StoryQuest LoadedStoryQuest(MainContext context, int id)
		{
			StoryQuest quest = context.GetDuplicate<QuestModel>((int)context.sceneId).mainQuestActive;
			Assert.Equal(id, quest.mainQuestId);
			Assert.Equal(QuestState.WAITING, quest.state);
			return quest;
		}

		// The NPC library asset: Agrea, the quest givers' prefab
		private static NPCLibrary Npcs()
		{
			NPCLibrary npcs = new NPCLibrary();
			NPC agrea = new NPC();
			agrea.npcPrefabPath = "Prefabs/NPC/Agrea";
			agrea.npcPrefab = Resources.Load<GameObject>(agrea.npcPrefabPath);
			npcs.npcs.Add(agrea);
			return npcs;
		}

		// The challenge manager as the UI scene holds it
		internal static ChallengeManagerMediator Challenges()
		{
			return RewardTests.Put<ChallengeManagerMediator>(new GameObject("Challenges"), delegate(ChallengeManagerMediator manager)
			{
				manager.npcLibrary = Npcs();
				PSSprite stampSprite = new PSSprite();
				stampSprite.traduction = Tuple("Shallow water");
				manager.questSpriteLibrary.psSprites.Add(stampSprite);
			});
		}

		private static Button ShowMainQuest(GameHost host)
		{
			Button talk = GameHost.Unique<Button>("Talk", (uint)UniqueButtonId.TALK);
			MainQuestMediator mediator = View<MainQuestMediator>("Main quest");
			mediator.npcLibrary = Npcs();
			mediator.exclaMarkTemplate = new GameObject("Exclamation mark");
			Show(mediator);
			return talk;
		}

		private static StoryQuestPopup TalkToQuestGiver(GameHost host, out Button talk)
		{
			StoryQuestPopup start = Popup<StoryQuestPopup>(PopUpNames.START_QUEST, "Title");
			start.questRequirementsView = Requirements(start.gameObject);
			start.trainButton = Part<Button>("Train", start.gameObject);
			EngineLoop.Frame();
			Button shown = talk = ShowMainQuest(host);
			Assert.True(host.RunUntil(() => shown.gameObject.activeSelf));
			EngineLoop.Press(talk.gameObject);
			Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
			return start;
		}

		// The dialog scene's UI: its box's background, actor and text, and its next button wired as the scene wires it
		private static DialogUIMediator DialogUI(out Image background, out Text actorText, out Text dialogText, out Button next)
		{
			DialogUIMediator ui = View<DialogUIMediator>("Dialog");
			Animator animator = Part<Animator>("Animator", ui.gameObject);
			background = Part<Image>("Background", animator.gameObject);
			actorText = Part<Text>("Actor", background.gameObject);
			dialogText = Part<Text>("Text", background.gameObject);
			next = Part<Button>("Next", background.gameObject);
			GameHost.SetSerialized(ui, "_npcLibrary", new NPCLibrary());
			GameHost.SetSerialized(ui, "_dialogAnimator", animator);
			GameHost.SetSerialized(ui, "_characterImage", Part<Image>("Character", animator.gameObject));
			GameHost.SetSerialized(ui, "_dialogBoxBackground", background);
			GameHost.SetSerialized(ui, "_dialogBoxVerticalLayout", background.gameObject.AddComponent<VerticalLayoutGroup>());
			GameHost.SetSerialized(ui, "_actorTextRoot", actorText.gameObject);
			GameHost.SetSerialized(ui, "_dialogTextRoot", dialogText.gameObject);
			GameHost.SetSerialized(ui, "_nextButton", next);
			GameHost.SetSerialized(ui, "_dialogCanvas", ui.gameObject.AddComponent<Canvas>());
			next.onClick.AddListener(ui.OnNextTouched);
			return ui;
		}

		[Fact]
		public void TheMainQuestsPopupCancelledLetsItsGiverBeTalkedToAgainStartingItShowsItsDialogPlaysItsCutSceneAndItsRewardsAreKeptTillTheStoryEndsAndAnUnknownDialogOrCutSceneIsIgnored()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.profile["story_quest_id"] = 1;
				player.profile["name"] = "Ada";
				MainContext context = host.EnterGame();
				StoryQuest quest = LoadedStoryQuest(context, 1);
				MapModel map = context.GetModel<MapModel>();
				ApplicationModel application = context.GetModel<ApplicationModel>();
				DialogModel dialogs = context.GetModel<DialogModel>();
				Assert.True(map.cutSceneLoaded);
				Assert.Equal(3u, map.cutSceneRawData[0].uid);
				Assert.Equal(2, map.cutSceneRawData[0].cutScene.cutSceneKeys.Count);
				CutSceneContainerMediator container = View<CutSceneContainerMediator>("Cut scenes");
				container._cameraTemplate = new GameObject("Camera");
				Show(container);
				GameObject camera = container.transform.GetComponentsInChildren<Transform>(true)[1].gameObject;
				Assert.Equal("Waterfall", camera.name);
				Assert.Equal(new Vector3(0f, 2f, 0f), camera.transform.position);
				List<uint> ended = new List<uint>();
				dialogs.dialogEnded.Bind(ended.Add);
				List<string> loaded = new List<string>();
				UnityEngine.Events.UnityAction<Scene, LoadSceneMode> loading = delegate(Scene scene, LoadSceneMode mode) { loaded.Add(scene.name); };
				SceneManager.sceneLoaded += loading;

				context.dispatcher.Dispatch(new DialogEvent(DialogEvent.START_DIALOG, "Dialogs", 99, true));
				context.dispatcher.Dispatch(new MapEvent(MapEvent.PLAY_CUTSCENE, 99, false));
				EngineLoop.Frame();
				Assert.Null(dialogs.currentDialog);
				Assert.Equal(ApplicationState.IN_GAME, application.applicationState);
				QuestModel quests = context.GetDuplicate<QuestModel>((int)context.sceneId);
				Assets.Source.Type.Quest.Contextual.ContextualQuest contextual = quests.contextualQuest[0];
				StoryQuestPopup end = Popup<StoryQuestPopup>(PopUpNames.FINISH_QUEST, "Title");
				end.reward = Reward(end.gameObject);
				end.shareButton = new GameObject("Share").AddComponent<Button>();
				List<bool> shared = new List<bool>();
				context.GetService<Prisaro.Service.MSDKSocialShareService>().stopSharing.Bind(delegate(ShareResponse response) { shared.Add(response.success); });

				Button talk;
				StoryQuestPopup start = TalkToQuestGiver(host, out talk);
				Assert.Equal("The lost foal", start.GetComponentsInChildren<Text>(true)[0].text);
				Assert.Equal("0", start.questRequirementsView.jumpValue.text);
				Assert.True(start.validationButton.gameObject.activeSelf);
				Assert.False(start.trainButton.gameObject.activeSelf);
				EngineLoop.Press(start.cancelButton.gameObject);
				Assert.Null(PopupManager.instance.GetCurrentView());
				Assert.Equal(QuestState.WAITING, quest.state);
				Assert.True(host.RunUntil(() => talk.gameObject.activeSelf));
				EngineLoop.Press(talk.gameObject);
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));

				EngineLoop.Press(start.validationButton.gameObject);
				Image background;
				Text actorText;
				Text dialogText;
				Button next;
				Show(DialogUI(out background, out actorText, out dialogText, out next));
				Assert.True(background.gameObject.activeSelf);
				Assert.Equal("Agrea", actorText.text);
				Assert.Equal("Welcome to the valley, Ada!", dialogText.text);
				Assert.True(next.interactable);
				Assert.Equal(QuestState.RUNNING, quest.state);
				Assert.Equal(340, context.GetModel<CurrencyModel>().softCurrency);

				EngineLoop.Press(next.gameObject);
				EngineLoop.Frame();
				SceneManager.sceneLoaded -= loading;
				Assert.Equal(new uint[] { 1 }, ended);
				Assert.False(background.gameObject.activeSelf);
				Assert.Equal(new[] { "DialogScene" }, loaded);
				Assert.Equal(ApplicationState.CUT_SCENE, application.applicationState);
				Assert.Equal(QuestState.RUNNING, quest.state);
				Assert.True(host.RunUntil(() => application.applicationState == ApplicationState.IN_GAME));
				Assert.Equal(new Vector3(0.5f, 2f, 0f), camera.transform.position);
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == end));
				Assert.Equal(QuestState.SUCCESS, quest.state);
				Assert.Equal("50", end.reward.softCurrencyText.text);
				Assert.Equal("2", end.reward.hardCurrencyText.text);
				Assert.Equal(395, context.GetModel<CurrencyModel>().softCurrency);
				Assert.Equal(14, context.GetModel<CurrencyModel>().hardCurrency);
				Assert.True(host.RunUntil(() => (int)player.profile["story_quest_state"] == (int)QuestState.SUCCESS && player.softCurrency == 395 && player.hardCurrency == 14));

				EngineLoop.Press(end.shareButton.gameObject);
				Assert.Equal(new[] { false }, shared);
				EngineLoop.Press(end.validationButton.gameObject);
				Assert.Null(quests.mainQuestActive);
				Assert.Same(contextual, quests.contextualQuest[0]);
				Assert.Equal(ObjectiveType.END_OF_STORY, context.GetModel<NavigationModel>().CurrentObjective().type);
				Assert.True(host.RunUntil(() => (int)player.profile["story_quest_id"] == 2 && (int)player.profile["story_quest_state"] == (int)QuestState.WAITING));
				Assert.Equal(395, player.softCurrency);
			}
		}

		[Fact]
		public void AStartedStoryQuestIsKeptRunningOnTheServerAndAFailedOneIsLoadedAgainWaiting()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				QuestModel quests = context.GetDuplicate<QuestModel>((int)context.sceneId);
				StoryQuest failed = LoadedStoryQuest(context, 0);
				GameServer.Player player = host.server.game.players[0];

				context.dispatcher.Dispatch(new QuestEvent(QuestEvent.START_MAIN_QUEST));
				Assert.True(host.RunUntil(() => (int)player.profile["story_quest_state"] == (int)QuestState.RUNNING));
				context.dispatcher.Dispatch(new QuestEvent(QuestEvent.FAIL_MAIN_QUEST));

				Assert.NotSame(failed, quests.mainQuestActive);
				LoadedStoryQuest(context, 0);
				Assert.True(host.RunUntil(() => (int)player.profile["story_quest_state"] == (int)QuestState.WAITING && (int)player.profile["story_quest_id"] == 0));
			}
		}

		[Fact]
		public void AHorseBelowTheMainQuestsRequirementsIsSentToTraining()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().profile["story_quest_id"] = 1;
				MainContext context = host.EnterGame();
				StoryQuest quest = LoadedStoryQuest(context, 1);
				quest.requirements = new StatRequirements(0, 3, 0);

				Button talk;
				StoryQuestPopup start = TalkToQuestGiver(host, out talk);
				Assert.Equal(StandardPopup.REQUIREMENTS_UNVALIDATE_COLOR, start.questRequirementsView.speedValue.color);
				Assert.False(start.validationButton.gameObject.activeSelf);
				Assert.True(start.trainButton.gameObject.activeSelf);

				EngineLoop.Press(start.trainButton.gameObject);
				Assert.Equal(QuestState.WAITING, quest.state);
				Assert.Equal(ApplicationState.TRAINER_CHOICE, context.GetModel<ApplicationModel>().applicationState);
			}
		}

		[Fact]
		public void EachReminderPartShowsWhatItRemindsOfAndTheResetPartReloadsTheMap()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer();
				MainContext context = host.EnterGame();
				QuestSpriteLibrary sprites = new QuestSpriteLibrary();
				ChallengeSprite challengeSprite = new ChallengeSprite();
				challengeSprite.challengeType = QuestType.NONE;
				sprites.challengeSprites.Add(challengeSprite);
				PSSprite stampSprite = new PSSprite();
				stampSprite.traduction = Tuple("Shallow water");
				sprites.psSprites.Add(stampSprite);

				ReminderGUIMediator reminder = View<ReminderGUIMediator>("Reminder");
				reminder.gameObject.AddComponent<RectTransform>();
				reminder._arrowOnButton = Part<Button>("Arrow on", reminder.gameObject);
				reminder._arrowOffButton = Part<Button>("Arrow off", reminder.gameObject);
				reminder.openReminderButton = Part<RectTransform>("Open", reminder.gameObject);
				reminder.closeReminderButton = Part<RectTransform>("Close", reminder.gameObject);
				reminder.endOfStoryReminderPart = new GameObject("End of story");
				reminder.buttonReminderPart = Part<ButtonReminderPartMediator>("Buttons", reminder.gameObject);
				reminder.closeStoryReminderPart = Part<CloseStoryReminderPartMediator>("Close story", reminder.gameObject);
				reminder.challengeReminderPart = Part<ChallengeReminderPartMediator>("Challenge", reminder.gameObject);
				reminder.challengeReminderPart.questTitle = Label("Challenge title");
				reminder.challengeReminderPart.icon = Part<Image>("Challenge icon", reminder.gameObject);
				reminder.challengeReminderPart.questSpriteLibrary = sprites;
				reminder.personnalityReminderPart = Part<PersonnalityStampReminderPartMediator>("Stamp", reminder.gameObject);
				reminder.personnalityReminderPart.questTitle = Label("Stamp title");
				reminder.personnalityReminderPart.icon = Part<Image>("Stamp icon", reminder.gameObject);
				reminder.personnalityReminderPart.questSpriteLibrary = sprites;
				reminder.guideReminderPart = Part<GuideReminderPartMediator>("Guide", reminder.gameObject);
				reminder.guideReminderPart.questTitle = Label("Guide title");
				reminder.guideReminderPart.icon = Part<Image>("Guide icon", reminder.gameObject);
				reminder.guideReminderPart.questSpriteLibrary = sprites;
				reminder.runningStoryReminderPart = Part<OpenRunningStoryReminderPartMediator>("Running story", reminder.gameObject);
				reminder.runningStoryReminderPart.title = Label("Running story title");
				reminder.runningStoryReminderPart.objectivesListContainer = new GameObject("Objectives");
				reminder.runningStoryReminderPart.prefabText = Label("Objective").gameObject;
				GameHost.SetSerialized(reminder.runningStoryReminderPart, "_horizontalLayout", new GameObject("Layout").AddComponent<HorizontalLayoutGroup>());
				OpenStoryReminderPartMediator story = Part<OpenStoryReminderPartMediator>("Story", reminder.gameObject);
				reminder.storyReminderPart = story;
				story.title = Label("Story title");
				story.jumpValue = Label("Jump");
				story.speedValue = Label("Speed");
				story.staminaValue = Label("Stamina");
				story.jumpLayout = new GameObject("Jump layout");
				story.jumpLayout.transform.SetParent(new GameObject("Requirements").transform);
				story.speedLayout = new GameObject("Speed layout");
				story.staminaLayout = new GameObject("Stamina layout");
				story.spriteLibrary = sprites;
				story.StoryReminderPSLayoutPrefab = Part<PSRequirementsView>("Stamp requirement", reminder.gameObject);
				story.StoryReminderPSLayoutPrefab.psIcon = Part<Image>("Stamp requirement icon", story.StoryReminderPSLayoutPrefab.gameObject);
				story.StoryReminderPSLayoutPrefab.psTitle = Part<Text>("Stamp requirement title", story.StoryReminderPSLayoutPrefab.gameObject);
				Show(reminder);
				NavigationModel navigation = context.GetModel<NavigationModel>();

				Challenge challenge = new Challenge();
				challenge.texts["Objective"] = "Catch the rabbit";
				navigation.AddObjective(Objective(ObjectiveType.CHALLENGE, challenge), true);
				Assert.True(reminder.challengeReminderPart.gameObject.activeSelf);
				Assert.Equal("Catch the rabbit", reminder.challengeReminderPart.questTitle.text);

				QuestTool.Quest.PersonalityStamp.PersonalityStampQuest stampQuest = new QuestTool.Quest.PersonalityStamp.PersonalityStampQuest();
				stampQuest.stamp = PersonalityStampEnum.SHALLOW_WATER;
				stampQuest.texts["Objective"] = "Cross the ford";
				navigation.AddObjective(Objective(ObjectiveType.PERSONNALITY_STAMPS, stampQuest), true);
				Assert.False(reminder.challengeReminderPart.gameObject.activeSelf);
				Assert.Equal("Cross the ford", reminder.personnalityReminderPart.questTitle.text);

				challenge.texts["Title"] = "Rabbit chase";
				navigation.AddObjective(Objective(ObjectiveType.GUIDE, challenge), true);
				Assert.True(reminder.guideReminderPart.gameObject.activeSelf);
				Assert.Equal("Rabbit chase", reminder.guideReminderPart.questTitle.text);

				StoryQuest quest = MainQuest(4, QuestState.RUNNING);
				quest.texts["Title"] = "The lost foal";
				quest.requirements = new StatRequirements(2, 0, 1);
				quest.requirePSMask = (int)PersonalityStampEnum.SHALLOW_WATER;
				quest.reminderObjectives.Add("Find the foal");
				quest.reminderObjectives.Add("Bring it home");
				quest.objectivesCompleted = 1;
				navigation.AddObjective(Objective(ObjectiveType.STORY_QUEST, quest), true);
				Text[] objectives = reminder.runningStoryReminderPart.objectivesListContainer.transform.GetComponentsInChildren<Text>(true);
				Assert.Equal(new[] { "Find the foal", "Bring it home" }, System.Array.ConvertAll(objectives, t => t.text));
				Assert.Equal(reminder.runningStoryReminderPart.objectiveColorCompleted, objectives[0].color);
				Assert.Equal(reminder.runningStoryReminderPart.objectiveColorDefault, objectives[1].color);
				Assert.Equal("2", story.jumpValue.text);
				Assert.Equal(story.requirementColorWrong, story.jumpValue.color);
				Assert.True(story.jumpLayout.activeSelf);
				Assert.False(story.speedLayout.activeSelf);
				Assert.Equal("Shallow water", story.jumpLayout.transform.parent.GetComponentsInChildren<PSRequirementsView>(true)[0].psTitle.text);

				ResetMediator reset = Show(View<ResetMediator>("Reset"));
				MainContext first = host.mainContext;
				EngineLoop.Press(GameHost.Wire(reset.gameObject.AddComponent<Button>(), reset.ReloadScene));
				Assert.True(host.RunUntil(() => host.mainContext != first));
				Assert.Equal(first.gameObject.name, host.mainContext.gameObject.name);
			}
		}

		private static PSPopupView TalkToStampQuestGiver(GameHost host, MainContext context, QuestTool.Quest.PersonalityStamp.PersonalityStampQuest quest)
		{
			PSPopupView start = Popup<PSPopupView>(PopUpNames.PS_START, "Title", "Price");
			start.fastTravelButton = Part<Button>("Fast travel", start.gameObject);
			start.buyButton = Part<Button>("Buy", start.gameObject);
			PSPopupView success = Popup<PSPopupView>(PopUpNames.PS_SUCCESS, "Title", "Price");
			success.fastTravelButton = Part<Button>("Fast travel", success.gameObject);
			Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION, "Price");
			EngineLoop.Frame();
			Button talk = GameHost.Unique<Button>("Talk", (uint)UniqueButtonId.TALK);

			Transform[] shown = GameObject.Find("Challenges").GetComponentsInChildren<Transform>();
			Assert.Contains(shown, t => t.gameObject.name == "Agrea(Clone)");
			Assert.Contains(shown, t => t.gameObject.name == "exclaMarkTemplate(Clone)");
			Assert.DoesNotContain(shown, t => t.gameObject.name == "dialogMarkTemplate(Clone)");

			int activity = quest.uid + ActivityVisibilityOffsetEnum.PERSONNALITY_STAMP;
			GameServer.Player player = host.server.game.players[0];
			EngineLoop.Frame();
			Assert.DoesNotContain(activity, context.GetDuplicate<ActivityModel>((int)context.sceneId).visibleActivity);
			context.GetModel<PlayerModel>().agent.actor.gameObject.transform.position = quest.position + new Vector3(0f, 0f, -10f);
			Assert.True(host.RunUntil(() => player.visibleActivities.ContainsKey(0) && player.visibleActivities[0].Contains(activity)));
			Assert.True(host.RunUntil(() => talk.gameObject.activeSelf));
			EngineLoop.Press(talk.gameObject);
			Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
			Assert.Equal("Shallow water", start.GetComponentsInChildren<Text>(true)[0].text);
			Assert.Equal("10", start.GetComponentsInChildren<Text>(true)[1].text);
			return start;
		}

		[Fact]
		public void TheLoadedStampQuestsNPCIsMarkedOnceNearAndItsQuestEndedGivesItsStampAfterTheMapsReloadToo()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer();
				MainContext first = host.EnterGame();
				ResetMediator reset = new GameObject("Reset").AddComponent<ResetMediator>();
				EngineLoop.Press(GameHost.Wire(reset.gameObject.AddComponent<Button>(), reset.ReloadScene));
				Assert.True(host.RunUntil(() => host.mainContext != first && host.mainContext.GetModel<StartingApplicationModel>().state == Ownion.Model.ModelState.READY));
				MainContext context = host.mainContext;
				QuestTool.Quest.PersonalityStamp.PersonalityStampQuest quest = context.GetDuplicate<QuestModel>((int)context.sceneId).stampQuests[0];
				Assert.Equal(PersonalityStampEnum.SHALLOW_WATER, quest.stamp);
				Horse horse = context.GetModel<HorsesModel>().GetCurrentHorse();

				PSPopupView start = TalkToStampQuestGiver(host, context, quest);
				EngineLoop.Press(start.validationButton.gameObject);

				Assert.True(host.RunUntil(() => horse.HasPersonalityStamp((int)PersonalityStampEnum.SHALLOW_WATER)));
				Assert.Equal(QuestState.WAITING, quest.state);
				Transform[] shown = GameObject.Find("Challenges").GetComponentsInChildren<Transform>();
				Assert.Contains(shown, t => t.gameObject.name == "dialogMarkTemplate(Clone)");
				Assert.DoesNotContain(shown, t => t.gameObject.name == "exclaMarkTemplate(Clone)");
				Assert.Equal(340, context.GetModel<CurrencyModel>().softCurrency);
				GameServer.Player player = host.server.game.players[0];
				Assert.True(host.RunUntil(() => (player.horses[0].stampMask & (int)PersonalityStampEnum.SHALLOW_WATER) != 0));
				Assert.Equal(340, player.softCurrency);
			}
		}

		[Fact]
		public void ABoughtStampIsChargedItsPriceAndItsQuestStarted()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer();
				MainContext context = host.EnterGame();
				QuestTool.Quest.PersonalityStamp.PersonalityStampQuest quest = context.GetDuplicate<QuestModel>((int)context.sceneId).stampQuests[0];
				Horse horse = context.GetModel<HorsesModel>().GetCurrentHorse();

				PSPopupView start = TalkToStampQuestGiver(host, context, quest);
				EngineLoop.Press(start.buyButton.gameObject);
				StandardPopup confirmation = (StandardPopup)PopupManager.instance.GetCurrentView();
				Assert.Equal((int)PopUpNames.BUYING_CONFIRMATION, confirmation.GetId());
				EngineLoop.Press(confirmation.cancelButton.gameObject);
				Assert.False(horse.HasPersonalityStamp((int)PersonalityStampEnum.SHALLOW_WATER));
				Assert.Equal(340, context.GetModel<CurrencyModel>().softCurrency);
				Assert.Same(start, PopupManager.instance.GetCurrentView());
				EngineLoop.Press(start.buyButton.gameObject);
				EngineLoop.Press(confirmation.validationButton.gameObject);

				Assert.True(horse.HasPersonalityStamp((int)PersonalityStampEnum.SHALLOW_WATER));
				Assert.Equal(330, context.GetModel<CurrencyModel>().softCurrency);
				GameServer.Player player = host.server.game.players[0];
				Assert.True(host.RunUntil(() => (player.horses[0].stampMask & (int)PersonalityStampEnum.SHALLOW_WATER) != 0));
				Assert.Equal(330, player.softCurrency);
			}
		}

		private static ChallengePopupView ChallengePopup(PopUpNames id)
		{
			ChallengePopupView popup = Popup<ChallengePopupView>(id, "Title", "LastScore", "BestScore");
			popup.fastTravelButton = Part<Button>("Fast travel", popup.gameObject);
			popup.skipButton = Part<SkipTimerButton>("Skip", popup.gameObject);
			popup.skipButton.button = popup.skipButton.gameObject.AddComponent<Button>();
			popup.questRequirementsView = Requirements(popup.gameObject);
			popup.reward = Reward(popup.gameObject);
			return popup;
		}

		[Fact]
		public void AChallengeIsStartedFromItsPopupCancelledSkippedForItsTimeLeftsPriceAndEndedWithAScoreTheServerSaves()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().hardCurrency = 160;
				MainContext context = host.EnterMap();
				PlayerModel player = context.GetModel<PlayerModel>();
				QuestModel quests = context.GetDuplicate<QuestModel>((int)context.sceneId);
				Assert.True(quests.challengeLoaded);
				Assert.Equal(5, quests.challengeThresholds.Count);
				AbstractChallenge challenge = quests.challengeIdToChallenge[4];
				Assert.Contains(challenge, quests.challenges);
				ChallengePopupView start = ChallengePopup(PopUpNames.START_CHALLENGE);
				ChallengePopupView success = ChallengePopup(PopUpNames.FINISH_CHALLENGE_SUCCESS);
				PowerUpsPopup powerUps = Popup<PowerUpsPopup>(PopUpNames.POWER_UP);
				StandardPopup confirmation = Popup<StandardPopup>(PopUpNames.BUYING_CONFIRMATION, "Price");
				EngineLoop.Frame();
				RewardTests.PutManagers();
				Assert.True(host.RunUntil(() => context.GetModel<ApplicationModel>().applicationState == ApplicationState.IN_GAME));
				Transform horse = player.agent.actor.gameObject.transform;

				horse.position = challenge.position;
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
				Assert.Equal("Rabbit chase", start.GetComponentsInChildren<Text>(true)[0].text);
				Assert.True(start.validationButton.interactable);
				EngineLoop.Press(start.validationButton.gameObject);
				Assert.Equal(powerUps, PopupManager.instance.GetCurrentView());
				EngineLoop.Press(powerUps.validationButton.gameObject);
				Assert.Equal(QuestState.RUNNING, challenge.state);
				Assert.True(Show(View<CancelActivityButtonMediator>("Cancel activity")).GetComponent<Button>().interactable);

				context.dispatcher.Dispatch(new ActivityEvent(ActivityEvent.CANCEL_ACTIVITIES));
				Assert.Equal(QuestState.WAITING, challenge.state);
				GameServer.Player server = host.server.game.players[0];
				Assert.True(host.RunUntil(() => server.challenges.ContainsKey(4) && server.challenges[4].lastPlay > 0));

				// played twice for the same stars: they count once
				Dictionary<MetricEnum, int> metrics = context.GetModel<PlayerMetricModel>().metrics;
				foreach (int hardCurrency in new[] { 100, 40 })
				{
					horse.position = Vector3.zero;
					EngineLoop.Frame();
					horse.position = challenge.position;
					Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
					Assert.True(start.skipButton.gameObject.activeSelf);
					Assert.False(start.validationButton.interactable);
					EngineLoop.Press(start.skipButton.button.gameObject);
					Assert.Equal(confirmation, PopupManager.instance.GetCurrentView());
					EngineLoop.Press(confirmation.validationButton.gameObject);
					Assert.True(host.RunUntil(() => challenge.lastPlay == 0 && server.challenges[4].lastPlay == 0));
					Assert.Equal(hardCurrency, server.hardCurrency);
					Assert.Equal(hardCurrency, context.GetModel<CurrencyModel>().hardCurrency);
					EngineLoop.Press(start.cancelButton.gameObject);
					horse.position = Vector3.zero;
					EngineLoop.Frame();
					horse.position = challenge.position;
					Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start && start.validationButton.interactable));

					EngineLoop.Press(start.validationButton.gameObject);
					EngineLoop.Press(powerUps.validationButton.gameObject);

					Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == success));
					Assert.Equal("10", success.reward.softCurrencyText.text);
					Assert.True(host.RunUntil(() => server.challenges[4].score == 1));
					Assert.Equal(1, metrics[MetricEnum.CHALLENGE_UNIQUE_STARS]);
					EngineLoop.Press(success.validationButton.gameObject);
				}
			}
		}

		[Fact]
		public void TheNextStartAtTheChallengeWhosePopupOpenedThereShowsThePopupFilledWithItsBestScoreAndWait()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				ChallengePopupView start = null;
				UnityEngine.Events.UnityAction<Scene, LoadSceneMode> loaded = delegate(Scene scene, LoadSceneMode mode)
				{
					if (scene.name == "UIScene")
					{
						start = ChallengePopup(PopUpNames.START_CHALLENGE);
						ChallengeManagerMediator manager = View<ChallengeManagerMediator>("Challenges");
						manager.challengeHalo = new GameObject("Halo");
						manager.gameObject.SetActive(true);
					}
				};
				SceneManager.sceneLoaded += loaded;
				MainContext context = host.EnterMap();
				AbstractChallenge challenge = context.GetDuplicate<QuestModel>((int)context.sceneId).challengeIdToChallenge[4];
				context.GetModel<PlayerModel>().agent.actor.gameObject.transform.position = challenge.position;
				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
				Assert.Equal("0", start.GetComponentsInChildren<Text>(true)[2].text);
				Assert.True(start.validationButton.interactable);
				EngineLoop.Press(start.cancelButton.gameObject);
				player.challenges[4] = new GameServer.Challenge(4);
				player.challenges[4].score = 2;
				player.challenges[4].lastPlay = GameServer.Game.now - 600;
				Ownion.Context.ContextHandler.GetInstance().ResetSingletonModel();
				context = host.EnterMap();

				Assert.True(host.RunUntil(() => PopupManager.instance.GetCurrentView() == start));
				Assert.Equal(challenge.position, context.GetModel<PlayerModel>().position);
				Assert.Equal("Rabbit chase", start.GetComponentsInChildren<Text>(true)[0].text);
				Assert.Equal("2", start.GetComponentsInChildren<Text>(true)[2].text);
				Assert.False(start.validationButton.interactable);
				Assert.True(start.skipButton.gameObject.activeSelf);
				SceneManager.sceneLoaded -= loaded;
			}
		}

		[Fact]
		public void AtTheNextStartTheChallengesBestScoreAndWaitAndTheMapsVisibleActivitiesAreReadBack()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				int lastPlay = GameServer.Game.now - 600;
				foreach (int id in new[] { 4, 99 })
				{
					player.challenges[id] = new GameServer.Challenge(id);
					player.challenges[id].score = 2;
					player.challenges[id].lastPlay = lastPlay;
				}
				player.visibleActivities[0] = new List<int>(new[] { 4 + ActivityVisibilityOffsetEnum.CHALLENGE, 6 + ActivityVisibilityOffsetEnum.PERSONNALITY_STAMP });
				player.visibleActivities[1] = new List<int>(new[] { 8 + ActivityVisibilityOffsetEnum.CHALLENGE });

				MainContext context = host.EnterMap();
				AbstractChallenge challenge = context.GetDuplicate<QuestModel>((int)context.sceneId).challengeIdToChallenge[4];
				Assert.Equal(2, challenge.currentBestScore);
				Assert.Equal(lastPlay, challenge.lastPlay);
				Assert.Equal(new[] { 4 + ActivityVisibilityOffsetEnum.CHALLENGE, 6 + ActivityVisibilityOffsetEnum.PERSONNALITY_STAMP }, context.GetDuplicate<ActivityModel>((int)context.sceneId).visibleActivity);
			}
		}

		[Fact]
		public void AContextualQuestStartsWhereThePlayerEntersItsScreenAndIsEndedOnce()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				QuestModel quests = context.GetDuplicate<QuestModel>((int)context.sceneId);
				Assert.True(quests.contextualQuestLoaded);
				Assets.Source.Type.Quest.Contextual.ContextualQuest quest = quests.contextualQuest[0];
				Assert.Equal(3, quest.uid);
				ScenarioService service = context.GetServiceById<ScenarioService>(ScenarioService.CONTEXTUAL);
				List<bool> ends = new List<bool>();
				service.terminate.Bind(ends.Add);
				Show(View<Assets.Source.Mediator.Quest.Contextual.ContextualQuestMediator>("Contextual quests"));
				foreach (AnimatedUIEnum transition in new[] { AnimatedUIEnum.TRANSITION_INGAME_TO_MENU, AnimatedUIEnum.TRANSITION_MENU_TO_MENU })
				{
					Animator animator = GameHost.Unique<Animator, AnimatedUIElement>(transition.ToString(), transition);
					GameHost.Field<Dictionary<string, string[]>>(animator, "_states")["Play"] = new[] { "Base Layer.TransitionIn", "Base Layer.TransitionOut" };
				}
				GameObject store = RewardTests.StateButton<Assets.Source.Mediator.GUI.Application.AnimatedStoreStateButtonMediator>(ApplicationState.STORE);
				GameObject stable = RewardTests.StateButton<AnimatedApplicationStateButtonMediator>(ApplicationState.STABLE);
				GameObject game = RewardTests.StateButton<AnimatedApplicationStateButtonMediator>(ApplicationState.IN_GAME);
				EngineLoop.Frame();

				EngineLoop.Press(store);
				Assert.True(host.RunUntil(() => context.GetModel<ApplicationModel>().applicationState == ApplicationState.STORE));
				Assert.Empty(ends);
				EngineLoop.Press(stable);
				Assert.True(host.RunUntil(() => ends.Count == 1));
				Assert.Equal(new[] { true }, ends);
				Assert.Equal(QuestState.SUCCESS, quest.state);
				GameServer.Player player = host.server.game.players[0];
				Assert.True(host.RunUntil(() => (int)player.profile["contextual_quests"] == 1 << 3));

				EngineLoop.Press(game);
				Assert.True(host.RunUntil(() => context.GetModel<ApplicationModel>().applicationState == ApplicationState.IN_GAME));
				EngineLoop.Press(stable);
				Assert.True(host.RunUntil(() => context.GetModel<ApplicationModel>().applicationState == ApplicationState.STABLE));
				Assert.Single(ends);
			}
		}

		[Fact]
		public void ParallelActivitiesFollowTheRunningQuestsMaskAndAHorseInTrainingFitsNoRiddenActivity()
		{
			QuestModel quests = new QuestModel();
			StoryQuest quest = MainQuest(2, QuestState.RUNNING);
			quest.activityMask = (int)ParallelActivityType.CHALLENGE;
			quests.mainQuestActive = quest;
			Assert.True(quests.CanDoParallelActivity(ParallelActivityType.CHALLENGE));
			Assert.False(quests.CanDoParallelActivity(ParallelActivityType.PERSONNALITY_STAMPS));
			quests.challengeActive = new Challenge();
			Assert.False(quests.CanDoParallelActivity(ParallelActivityType.CHALLENGE));

			StatRequirements requirements = new StatRequirements(0, 0, 0);
			Horse horse = new Horse(1);
			horse.trainingId = 5;
			Assert.True(requirements.IsHorseFitRequirements(horse));
			Assert.False(requirements.IsHorseFitRequirements(horse, true));
		}

		[Fact]
		public void TheChallengePopupShowsTheChallengesTextsForThePlayerAndItsRewardByStars()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				context.GetModel<UserModel>().playerName = "Ada";
				ChallengePopupView success = ChallengePopup(PopUpNames.FINISH_CHALLENGE_SUCCESS);
				EngineLoop.Frame();
				Challenge challenge = new Challenge();
				challenge.texts["Title"] = "Well done {:playerName}";
				challenge.bestPossibleScore = 3;
				challenge.lastScore = 2;
				challenge.softCurrencyRewards.AddRange(new[] { 10, 20, 30 });
				challenge.hardCurrencyRewards.AddRange(new[] { 0, 1, 2 });
				challenge.itemRewards.AddRange(new Prisaro.Type.Item[] { null, null, null });

				PopupManager.instance.PushView((int)PopUpNames.FINISH_CHALLENGE_SUCCESS);
				success.FillChallengePopup(challenge, context.GetModel<HorsesModel>().GetCurrentHorse(), context.GetModel<OwnionLang.Model.LangModel>(), context.GetModel<NavigationModel>(), context.GetModel<UserModel>(), context.GetService<Prisaro.Service.LoadAssetService>());

				Assert.Equal("Well done Ada", success.GetComponentsInChildren<Text>(true)[0].text);
				Assert.Equal("20", success.reward.softCurrencyText.text);
				Assert.Equal("1", success.reward.hardCurrencyText.text);
				Assert.False(success.reward.itemImage.gameObject.activeSelf);
			}
		}
	}
}
