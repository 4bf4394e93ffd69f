using System.Collections.Generic;
using Assets.Source.View.Layout;
using Newtonsoft.Json.Linq;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Asset;
using Prisaro.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class PaddockTests
	{
		private static T Part<T>(string name) where T : Component, new()
		{
			return new GameObject(name).AddComponent<T>();
		}

		// The paddock's UI as the scene holds it, its select button and next-horse arrow wired to it
		private static HorsePaddockUIMediator PaddockUI(GameObject view)
		{
			HorsePaddockUIMediator paddock = view.AddComponent<HorsePaddockUIMediator>();
			paddock._stamina = Part<Text>("Stamina");
			paddock._jump = Part<Text>("Jump");
			paddock._speed = Part<Text>("Speed");
			paddock._maxStamina = Part<Text>("Max stamina");
			paddock._maxJump = Part<Text>("Max jump");
			paddock._maxSpeed = Part<Text>("Max speed");
			paddock._staminaCircle = Part<Image>("Stamina circle");
			paddock._jumpCircle = Part<Image>("Jump circle");
			paddock._speedCircle = Part<Image>("Speed circle");
			paddock.horseLayout = Part<PaginationBulletLayout>("Horses");
			paddock.horseLayout.bulletPrefab = Part<Image>("Bullet").gameObject;
			paddock.selectButton = Part<Button>("Select");
			GameHost.Wire(paddock.selectButton, paddock.OnSelectHorse);
			GameHost.Wire(Part<Button>("Next"), paddock.OnNextHorse).transform.SetParent(view.transform);
			paddock.trainingImage = new GameObject("Training");
			foreach (string button in new string[] { "_leftMenuInventoryButton", "_leftMenuStableButton", "_leftMenuGroomingButton", "_leftMenuAchievmentButton" })
			{
				GameHost.SetSerialized(paddock, button, Part<Button>(button));
			}
			return paddock;
		}

		private static List<Text> ConfidenceTexts(HorseConfidenceUIMediator confidence)
		{
			List<Text> texts = new List<Text>();
			List<Image> icons = new List<Image>();
			for (int i = 0; i <= Horse.MAX_CONFIDENCE; i++)
			{
				texts.Add(Part<Text>("Confidence " + i));
				icons.Add(Part<Image>("Confidence icon " + i));
			}
			GameHost.SetSerialized(confidence, "_confidenceText", texts);
			GameHost.SetSerialized(confidence, "_confidenceIcons", icons);
			return texts;
		}

		[Fact]
		public void ThePaddockShowsItsHorsesSwitchesThemAndRaisesTheRiddenHorsesConfidence()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				GameServer.Horse second = new GameServer.Horse(900);
				second.skillpoints[0] = 50;
				player.horses.Add(second);
				MainContext context = host.EnterMap();
				HorsesModel horses = context.GetModel<HorsesModel>();
				GameObject view = new GameObject("Paddock UI");
				view.SetActive(false);
				HorsePaddockUIMediator paddock = PaddockUI(view);
				List<Text> confidence = ConfidenceTexts(view.AddComponent<HorseConfidenceUIMediator>());
				view.SetActive(true);
				EngineLoop.Frame();

				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.PADDOCK));
				Assert.Equal(2, paddock.horseLayout.transform.childCount);
				Assert.False(paddock.selectButton.interactable);
				Assert.True(confidence[0].gameObject.activeSelf);

				EngineLoop.Press(paddock.GetComponentInChildren<Button>().gameObject);
				Assert.Equal(900u, horses.GetCurrentPaddockHorse().id);
				Assert.Equal(horses.GetCurrentPaddockHorse().jump.ToString(), paddock._jump.text);
				Assert.True(paddock.selectButton.interactable);

				EngineLoop.Press(paddock.selectButton.gameObject);
				Assert.Equal(900u, horses.GetCurrentHorse().id);
				Assert.False(paddock.selectButton.interactable);
				context.dispatcher.Dispatch(new MVCEvent<bool>(HorseEvent.UPDATE_CONFIDENCE, true));
				Assert.True(confidence[1].gameObject.activeSelf);
				Assert.True(host.RunUntil(() => player.activeHorseId == 900 && second.confidence == 1));
			}
		}


		[Fact]
		public void TheCustomizationModeButtonShowsInThePaddockAndSwitchesToTheCustomizationAndBack()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				ApplicationModel application = context.GetModel<ApplicationModel>();
				GameObject view = new GameObject("Customization mode");
				view.SetActive(false);
				CustoModeButtonMediator mode = view.AddComponent<CustoModeButtonMediator>();
				GameHost.Wire(view.GetComponent<Button>(), mode.SwitchMode);
				Text label = Part<Text>("Label");
				label.transform.SetParent(view.transform);
				view.SetActive(true);
				EngineLoop.Frame();
				Assert.False(view.GetComponent<Button>().interactable);

				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.PADDOCK));
				Assert.True(view.GetComponent<Image>().enabled);
				Assert.Equal("Customization", label.text);

				EngineLoop.Press(view);
				Assert.Equal(ApplicationState.CUSTOMIZATION, application.applicationState);
				Assert.Equal("Back", label.text);
				EngineLoop.Press(view);
				Assert.Equal(ApplicationState.PADDOCK, application.applicationState);
			}
		}

		[Fact]
		public void TheRiddenHorsesTrackingWaitsWhileItWalksAndIsSentOnceItsPaceRises()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				MainContext context = host.EnterMap();
				PlayerModel rider = context.GetModel<PlayerModel>();
				Horse horse = context.GetModel<HorsesModel>().GetCurrentHorse();
				context.dispatcher.Dispatch(new MVCEvent(PlayerEvent.ACCELERATE));
				Assert.True(host.RunUntil(() => rider.currentSpeed > 0f));
				context.dispatcher.Dispatch(new MVCEvent<float>(PlayerEvent.SET_SPEED, 0f));
				Assert.True(host.RunUntil(() => rider.currentSpeed == 0f));
				int speedSkillPoint = horse.speedSkillPoint;
				for (int frame = 0; frame < 600; frame++)
				{
					EngineLoop.Frame();
				}
				Assert.Equal(speedSkillPoint, horse.speedSkillPoint);

				context.dispatcher.Dispatch(new MVCEvent(PlayerEvent.ACCELERATE));
				Assert.True(host.RunUntil(() => player.horses[0].skillpoints[1] > speedSkillPoint));
				Assert.True(horse.ranDistance > 0f);
			}
		}

		[Fact]
		public void TrainersComeFromTheServerAndATrainingOfThePaddockHorseIsStartedThenEndedWithItsSkillPoints()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.horses.Add(new GameServer.Horse(900));
				MainContext context = host.EnterMap();
				TrainersModel trainers = context.GetModel<TrainersModel>();
				HorsesModel horses = context.GetModel<HorsesModel>();
				Horse trained = horses.GetCurrentPaddockHorse();
				Assert.Equal(ModelState.AVAILABLE, trainers.state);
				Trainer trainer = trainers.GetTrainerById(player.trainers[0].id);

				context.GetModel<PassiveTrainingModel>().currentSelectedTrainerId = trainer.id;
				context.dispatcher.Dispatch(new TrainingEvent(TrainingEvent.UI_SELECT_TRAINING, HorseStatEnum.SPEED));
				context.dispatcher.Dispatch(new TrainingEvent(TrainingEvent.START, false));
				Assert.Equal(900u, horses.GetCurrentHorse().id);
				Assert.True(host.RunUntil(() => trained.isInTraining));
				GameServer.Training training = player.trainings[0];
				Assert.Equal(trained.id, training.horseId);
				Assert.Equal(900u, player.activeHorseId);
				Assert.Equal(300 - 10 * training.skillpoints, player.softCurrency);
				training.start -= training.duration;

				context.dispatcher.Dispatch(new TrainingEvent(TrainingEvent.END, trainer));
				Assert.True(host.RunUntil(() => !trained.isInTraining));
				Assert.Equal(10 + training.skillpoints, trained.speedSkillPoint);
				Assert.Empty(player.trainings);
				Assert.True(context.GetModel<PlayerMetricModel>().metrics[MetricEnum.PASSIVE_TRAINING_DURATION_SECONDS] > 0);
			}
		}

		[Fact]
		public void GroomingCleansEachZoneThenTheWholeHorseAndEveryThirdGroomingRaisesItsConfidence()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				MSDKGamePreferences.SetInt(MSDKGamePreferences.GROOM_COUNT_KEY + player.horses[0].id, 0);
				MainContext context = host.EnterMap();
				Dictionary<MetricEnum, int> metrics = context.GetModel<PlayerMetricModel>().metrics;
				for (int zone = 0; zone < GroomingModel.ZONE_COUNT; zone++)
				{
					Assert.False(metrics.ContainsKey(MetricEnum.GROOM_OWNED_HORSES));
					context.dispatcher.Dispatch(new GroomingEvent(GroomingEvent.CLEANING, zone, GroomingModel.ZONE_CLEANING_TIME));
				}
				Assert.Equal(1, metrics[MetricEnum.GROOM_OWNED_HORSES]);
				context.dispatcher.Dispatch(new GroomingEvent(GroomingEvent.CLEANING, 0, GroomingModel.ZONE_CLEANING_TIME));
				Assert.Equal(1, metrics[MetricEnum.GROOM_OWNED_HORSES]);

				for (int groomed = 1; groomed < Horse.CONFIDENCE_GROOM_THRESHOLD; groomed++)
				{
					context.dispatcher.Dispatch(new GroomingEvent(GroomingEvent.RESET, -1, 0f));
					context.dispatcher.Dispatch(new GroomingEvent(GroomingEvent.FULLY_CLEAN, -1, 0f));
					Assert.Equal(groomed + 1, metrics[MetricEnum.GROOM_OWNED_HORSES]);
				}
				Assert.True(host.RunUntil(() => player.horses[0].confidence == 1));
				Assert.Equal(0, MSDKGamePreferences.GetInt(MSDKGamePreferences.GROOM_COUNT_KEY + player.horses[0].id, -1));
			}
		}

		[Fact]
		public void ACompetitionIsUnlockedAndStartedOnTheServerItsCourseLaidFromItsDataAndFollowedByTheObstacleGridAndItsWaitSkipped()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player player = host.CreatePlayer();
				player.hardCurrency = 65;
				MainContext context = host.EnterMap();
				CompetitionModel competitions = context.GetModel<CompetitionModel>();
				Assert.Equal(2, competitions.competitions.Count);

				context.dispatcher.Dispatch(new CompetitionEvent(CompetitionEvent.START, 1, 0));
				Assert.True(host.RunUntil(() => context.GetService<Prisaro.Service.NetworkService>().paused));
				EngineLoop.Frame();
				Assert.Same(context, host.mainContext);
				Assert.False(player.competitions.ContainsKey(1) && player.competitions[1].lastPlay > 0);
				context.dispatcher.Dispatch(new CompetitionEvent(CompetitionEvent.UNLOCK, 1, 0));
				Assert.True(host.RunUntil(() => context.GetModel<CurrencyModel>().hardCurrency == 60));
				Assert.True(player.competitions[1].unlocked);
				MainContext course = Course(host, context, 1);
				Assert.True(player.competitions[1].lastPlay > 0);
				Assert.False(context.GetModel<MapModel>().IsCurrentMapACompetition());
				Assert.True(course.GetModel<MapModel>().IsCurrentMapACompetition());
				List<ObstacleMediator> obstacles = course.GetModel<ObstacleModel>().obstacleMediators;
				Assert.Equal(new Vector3(30f, 0.5f, 130f), obstacles[2].transform.position);
				Assert.Equal(2, obstacles[2].level);

				GameObject view = new GameObject("Obstacle grid");
				view.SetActive(false);
				CompetitionObstacleUIGridMediator grid = view.AddComponent<CompetitionObstacleUIGridMediator>();
				GameObject container = new GameObject("Cells");
				GameHost.SetSerialized(grid, "_container", container);
				GameHost.SetSerialized(grid, "_obstacleUICellPrefab", Cell());
				view.SetActive(true);
				EngineLoop.Frame();
				Assert.Equal(4, container.transform.childCount);
				Assert.Equal("1", CellPart<Text>(container, 0, "_number").text);

				course.dispatcher.Dispatch(new MVCEvent<ObstacleMediator>(ObstacleEvent.SET_CURRENT, obstacles[0]));
				course.dispatcher.Dispatch(new MVCEvent(ObstacleEvent.DISABLE));
				course.dispatcher.Dispatch(new MVCEvent<ObstacleMediator>(ObstacleEvent.SET_CURRENT, obstacles[2]));
				course.dispatcher.Dispatch(new MVCEvent(ObstacleEvent.BREAK));
				course.dispatcher.Dispatch(new MVCEvent(ObstacleEvent.DISABLE));
				Assert.True(CellPart<GameObject>(container, 0, "_succeeded").activeSelf);
				Assert.True(CellPart<GameObject>(container, 1, "_failed").activeSelf);
				Assert.Equal("2", CellPart<Text>(container, 1, "_number").text);
				Assert.True(CellPart<GameObject>(container, 2, "_failed").activeSelf);
				Assert.Equal("4", CellPart<Text>(container, 3, "_number").text);

				course.dispatcher.Dispatch(new CompetitionEvent(CompetitionEvent.SKIP, 1, 0));
				Assert.True(host.RunUntil(() => course.GetModel<CurrencyModel>().hardCurrency == 0));
				Assert.Equal(0, player.competitions[1].lastPlay);
				Assert.Equal(0, player.hardCurrency);
				Assert.Equal(0, course.GetModel<CurrencyModel>().hardCurrency);
				Assert.Equal(3, Course(host, course, 0).GetModel<ObstacleModel>().obstacleMediators.Count);
			}
		}

		private static MainContext Course(GameHost host, MainContext from, int competitionId)
		{
			from.dispatcher.Dispatch(new CompetitionEvent(CompetitionEvent.START, competitionId, 0));
			Assert.True(host.RunUntil(() => host.mainContext != from && host.mainContext is CompetitionContext && host.mainContext.GetService<Prisaro.Service.NetworkService>().paused));
			return host.mainContext;
		}

		[Fact]
		public void AnotherPlayersPaddockIsVisitedWithItsHorsesStatsFromTheServerSwitchedThenThePlayerGoesBackHomeAsFromAnUnknownPlayers()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player me = host.CreatePlayer();
				JObject friendConnection = new JObject(new JProperty("federated_id", "friend"));
				host.server.game.Answer(new GameServer.Call("GAME_FIRSTCONNECTION", new string[0], friendConnection, null));
				GameServer.Player friend = host.server.game.players[1];
				friend.horses.Add(new GameServer.Horse(901));
				friend.horses[1].skillpoints[1] = 400;
				friend.metrics[(int)MetricEnum.KM] = 42;
				MainContext home = host.EnterMap();
				VisitingPaddockContext visit = null;
				StandardPopup notFound = null;
				List<string> loaded = new List<string>();
				UnityAction<Scene, LoadSceneMode> visitingScene = delegate(Scene scene, LoadSceneMode mode)
				{
					loaded.Add(scene.name);
					if (scene.name == VisitingPaddockController.VISITING_PADDOCK_SCENE)
					{
						visit = new GameObject(scene.name).AddComponent<VisitingPaddockContext>();
					}
					else if (scene.name == "PopupScene")
					{
						notFound = Popup(PopUpNames.INFORMATIVE_NETWORK);
					}
				};
				SceneManager.sceneLoaded += visitingScene;

				home.dispatcher.Dispatch(new VisitingPaddockEvent(VisitingPaddockEvent.VISIT, friend.id));
				Assert.True(host.RunUntil(() => visit != null && visit.GetModel<ApplicationModel>().applicationState == ApplicationState.PADDOCK));
				VisitingPaddockModel paddock = visit.GetModel<VisitingPaddockModel>();
				Assert.Equal(friend.horses[0].id, paddock.GetCurrentPaddockHorse().id);
				Assert.Equal(2, paddock.GetPaddockHorses().Count);
				Assert.Equal(42, paddock.metrics[MetricEnum.KM]);
				Assert.False(visit.GetModel<PlayerMetricModel>().metrics.ContainsKey(MetricEnum.KM));
				GameObject view = new GameObject("Visited paddock UI");
				view.SetActive(false);
				HorsePaddockUIMediator paddockUI = PaddockUI(view);
				view.SetActive(true);
				EngineLoop.Frame();
				Assert.False(paddockUI.selectButton.gameObject.activeSelf);
				Assert.Contains(PaddockModel.paddockMapName[0], loaded);
				Assert.Contains("PaddockScene", loaded);
				Assert.Equal(2, paddockUI.horseLayout.transform.childCount);
				Assert.Equal(paddock.GetCurrentPaddockHorse().speed.ToString(), paddockUI._speed.text);

				EngineLoop.Press(paddockUI.GetComponentInChildren<Button>().gameObject);
				Assert.Equal(901u, paddock.GetCurrentPaddockHorse().id);
				Assert.Equal(paddock.GetCurrentPaddockHorse().speed.ToString(), paddockUI._speed.text);
				Assert.NotEqual(paddock.GetHorseById(friend.horses[0].id).speed, paddock.GetCurrentPaddockHorse().speed);
				Assert.Equal(me.horses[0].id, visit.GetModel<HorsesModel>().GetCurrentHorse().id);

				visit.dispatcher.Dispatch(new LoadingSceneEvent(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE));
				Assert.True(host.RunUntil(() => host.mainContext != home && host.mainContext.GetModel<HorsesModel>().state == ModelState.READY && host.mainContext.GetService<Prisaro.Service.NetworkService>().paused));
				Assert.False(host.mainContext.ModelExists<VisitingPaddockModel>());

				home = host.mainContext;
				home.dispatcher.Dispatch(new VisitingPaddockEvent(VisitingPaddockEvent.VISIT, 999));
				Assert.True(host.RunUntil(() => notFound != null && PopupManager.instance.GetCurrentView() == notFound));
				Assert.Empty(visit.GetModel<VisitingPaddockModel>().GetPaddockHorses());
				EngineLoop.Press(notFound.validationButton.gameObject);
				Assert.True(host.RunUntil(() => host.mainContext != home && host.mainContext.GetModel<HorsesModel>().state == ModelState.READY));
				SceneManager.sceneLoaded -= visitingScene;
			}
		}

		private static StandardPopup Popup(PopUpNames id)
		{
			GameObject popupView = new GameObject(id.ToString());
			StandardPopup popup = popupView.AddComponent<StandardPopup>();
			popup.nameId = id;
			popup.root = popupView;
			popup.validationButton = Part<Button>("Yes");
			popup.cancelButton = Part<Button>("No");
			return popup;
		}

		[Fact]
		public void SelectingAnotherHorseDuringAChallengeAsksToLeaveItAndSwitchesOnlyOnceValidated()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().horses.Add(new GameServer.Horse(900));
				MainContext context = host.EnterMap();
				HorsesModel horses = context.GetModel<HorsesModel>();
				uint ridden = horses.GetCurrentHorse().id;
				GameObject popupView = new GameObject("Choice popup");
				StandardPopup popup = popupView.AddComponent<StandardPopup>();
				popup.nameId = (PopUpNames)PopupIdEnum.GENERIC;
				popup.root = popupView;
				popup.validationButton = Part<Button>("Yes");
				popup.cancelButton = Part<Button>("No");
				Part<Text>("Title").transform.SetParent(popupView.transform);
				GameObject view = new GameObject("Paddock UI");
				view.SetActive(false);
				HorsePaddockUIMediator paddock = PaddockUI(view);
				ActivityTranslations activities = new ActivityTranslations();
				activities.CHALLENGE_TUPLE.key = "the challenge";
				BuyingConfirmationTranslations confirmation = new BuyingConfirmationTranslations();
				confirmation.LEAVE_ACTIVITY_TITLE_TUPLE.key = "leave " + ActivityTranslations.ACTIVITY_VAR + "?";
				GameHost.SetSerialized(paddock, "_activityTranslations", activities);
				GameHost.SetSerialized(paddock, "_buyingConfirmationTranslations", confirmation);
				view.SetActive(true);
				EngineLoop.Frame();
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.PADDOCK));
				context.GetModel<NavigationModel>().AddObjective(new Objective(ObjectiveType.STORY_QUEST), false);
				context.GetModel<NavigationModel>().AddObjective(new Objective(ObjectiveType.CHALLENGE), false);
				EngineLoop.Press(paddock.GetComponentInChildren<Button>().gameObject);

				EngineLoop.Press(paddock.selectButton.gameObject);
				Assert.Same(popup, PopupManager.instance.GetCurrentView());
				Assert.Equal("LEAVE THE CHALLENGE?", popup.GetComponentInChildren<Text>().text);
				EngineLoop.Press(popup.cancelButton.gameObject);
				Assert.Null(PopupManager.instance.GetCurrentView());
				Assert.Equal(ridden, horses.GetCurrentHorse().id);

				EngineLoop.Press(paddock.selectButton.gameObject);
				EngineLoop.Press(popup.validationButton.gameObject);
				Assert.Null(PopupManager.instance.GetCurrentView());
				Assert.Equal(900u, horses.GetCurrentHorse().id);
			}
		}

		private static GameObject Cell()
		{
			GameObject cell = new GameObject("Cell");
			CompetitionObstacleUICellView view = cell.AddComponent<CompetitionObstacleUICellView>();
			Text number = Part<Text>("Number");
			GameObject succeeded = new GameObject("Succeeded");
			GameObject failed = new GameObject("Failed");
			number.transform.SetParent(cell.transform);
			succeeded.transform.SetParent(cell.transform);
			failed.transform.SetParent(cell.transform);
			GameHost.SetSerialized(view, "_number", number);
			GameHost.SetSerialized(view, "_succeeded", succeeded);
			GameHost.SetSerialized(view, "_failed", failed);
			return cell;
		}

		private static T CellPart<T>(GameObject container, int index, string field)
		{
			CompetitionObstacleUICellView cell = container.transform.GetChild(index).GetComponent<CompetitionObstacleUICellView>();
			return GameHost.Field<T>(cell, field);
		}
	}
}
