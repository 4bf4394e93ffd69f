using System;
using System.Collections.Generic;
using Assets.Source.Mediator.Map;
using Assets.Source.Type.Enum;
using Assets.Source.View.Button.SpeedButton;
using Ownion.Event;
using Prisaro.Asset;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Mediator.Player;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Prisaro.View;
using UIManager.InputSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class RidingTests
	{
		private static T Put<T>(string name, Action<T> setUp) where T : Component, new()
		{
			GameObject owner = new GameObject(name);
			owner.SetActive(false);
			T mediator = owner.AddComponent<T>();
			setUp(mediator);
			owner.SetActive(true);
			EngineLoop.Frame();
			return mediator;
		}

		private static void None(Component mediator)
		{
		}

		internal static SpeedButtonsMediator SpeedButtons()
		{
			return Put<SpeedButtonsMediator>("Speed buttons", delegate(SpeedButtonsMediator speedButtons)
			{
				speedButtons.buttonSpeedUpButton = new GameObject("Speed up").AddComponent<Button>();
				speedButtons.buttonSpeedDownButton = new GameObject("Speed down").AddComponent<Button>();
				speedButtons.paceLevelMarker = new GameObject("Pace").AddComponent<Image>();
				speedButtons.controlModeContainers = new List<ControlContainer> { new GameObject("Buttons").AddComponent<ControlContainer>() };
			});
		}

		[Fact]
		public void TheHorseRiddenOnTheMapChangesPaceMovesTurnsBrakesJumpsAndSpendsItsStamina()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer();
				MainContext context = host.EnterGame();
				PlayerModel player = context.GetModel<PlayerModel>();
				SpeedButtonsMediator speedButtons = SpeedButtons();
				float fullStamina = player.stamina;
				Assert.Equal(player.maxStamina, fullStamina);
				Assert.True(fullStamina > 0f);

				speedButtons.OnPressSpeedUp();
				speedButtons.OnReleaseSpeedUp();
				speedButtons.OnPressSpeedUp();
				speedButtons.OnReleaseSpeedUp();
				Assert.Equal(PlayerModel.PACES[PaceNames.TROT].index, player.speedIndex);
				Assert.True(player.stamina < fullStamina);
				Assert.True(host.RunUntil(() => player.currentSpeed == player.speedArray[player.speedIndex]));
				Assert.True(player.position.z > 1f && System.Math.Abs(player.position.x) < 0.01f);

				InputEngine.instance.Press(new Vector2(100f, 100f));
				EngineLoop.Frame();
				InputEngine.instance.Move(new Vector2(300f, 100f));
				EngineLoop.Frame();
				InputEngine.instance.Release(new Vector2(300f, 100f));
				Assert.True(host.RunUntil(() => player.rotation.eulerAngles.y > 49f));
				Assert.True(player.direction.x > 0.7f);

				Put<ObstacleMediator>("Fence", delegate(ObstacleMediator fence)
				{
					fence.transform.position = player.position + player.direction * 12f;
					fence.transform.rotation = player.rotation;
				});
				player.hasAutoJump = true;
				List<bool> jumps = new List<bool>();
				player.jumpSucceeded.Bind(jumps.Add);
				Assert.True(host.RunUntil(() => player.isJumping));
				Assert.Equal(new[] { true }, jumps);
				Assert.True(host.RunUntil(() => !player.isJumping));
				Assert.Equal(PlayerModel.PACES[PaceNames.TROT].index, player.speedIndex);

				speedButtons.OnPressSpeedDown();
				speedButtons.OnReleaseSpeedDown();
				speedButtons.OnPressSpeedDown();
				speedButtons.OnReleaseSpeedDown();
				Assert.True(player.isBraking);
				Assert.True(host.RunUntil(() => player.currentSpeed == 0f && !player.isBraking));

				Put<TempPlayerStaminaMediator>("Stamina", delegate(TempPlayerStaminaMediator stamina) { stamina.gameObject.AddComponent<Image>(); });
				Assert.Equal(fullStamina, player.stamina);
			}
		}

		[Fact]
		public void APlaceChosenAsDestinationIsPointedByThePathTheArrowTheCapsAndTheGuidePanelAndReachedByTeleport()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer();
				MainContext context = host.EnterGame();
				PlayerModel player = context.GetModel<PlayerModel>();
				NavigationModel navigation = context.GetModel<NavigationModel>();
				Camera camera = GameHost.Unique<Camera, UniqueCameraMediator>("Main camera", UniqueCameraId.MAIN);
				NavigationArrowMediator arrow = Put<NavigationArrowMediator>("Arrow", None);
				NavigationCapsMediator caps = Put<NavigationCapsMediator>("Caps", delegate(NavigationCapsMediator mediator)
				{
					mediator.capsPrefab = new GameObject("Cap");
					mediator.capsPrefab.AddComponent<RectTransform>();
				});
				NavigationGuidePanelMediator guide = Put<NavigationGuidePanelMediator>("Guide", delegate(NavigationGuidePanelMediator mediator)
				{
					mediator.guidePanel = new GameObject("Guide panel");
					GameHost.Wire(mediator._arrowOnButton = new GameObject("Arrow on").AddComponent<Button>(), mediator.ArrowOnHandler);
					GameHost.Wire(mediator._arrowOffButton = new GameObject("Arrow off").AddComponent<Button>(), mediator.ArrowOffHandler);
					GameHost.Wire(new GameObject("Stop").AddComponent<Button>(), mediator.StopGuide).transform.SetParent(mediator.guidePanel.transform);
				});
				UILineRenderer path = Put<PathRendererMediator>("Path", delegate(PathRendererMediator mediator) { mediator.gameObject.AddComponent<UILineRenderer>(); }).GetComponent<UILineRenderer>();
				Vector3 paddock = new Vector3(-40f, 0f, 0f);

				Vector3 gate = new Vector3(-30f, 0f, 0f);
				context.dispatcher.Dispatch(new TeleportEvent(TeleportEvent.SET_DESTINATION, CustomPlaceEnum.PADDOCK, paddock, gate, Quaternion.LookRotation(paddock - gate), MapEnum.TUTORIAL, 0));
				for (int i = 0; i < 60; i++)
				{
					EngineLoop.Frame();
				}

				Objective objective = navigation.CurrentObjective();
				Assert.Equal(ObjectiveType.GUIDE, objective.type);
				Assert.Equal(new[] { paddock }, objective.smartPath);
				Assert.True(guide.guidePanel.activeSelf);
				Assert.Equal(new[] { new Vector2(100f, 100f), new Vector2(80f, 100f) }, path.Points);
				Assert.True(arrow.GetComponent<Renderer>().enabled);
				Assert.True(Vector3.Dot(arrow.transform.forward, new Vector3(-1f, 0f, 0f)) > 0.99f);
				GameObject cap = GameObject.Find("Cap(Clone)");
				Assert.True(cap.transform.parent == caps.transform);
				Assert.Equal(90f, cap.GetComponent<RectTransform>().localRotation.eulerAngles.z, 1);

				EngineLoop.Press(guide._arrowOffButton.gameObject);
				Assert.False(arrow.GetComponent<Renderer>().enabled);
				Assert.True(guide._arrowOnButton.gameObject.activeSelf);
				EngineLoop.Press(guide._arrowOnButton.gameObject);
				Assert.True(arrow.GetComponent<Renderer>().enabled);

				TeleportButtonMediator teleport = Put<TeleportButtonMediator>("Teleport", None);
				EngineLoop.Press(GameHost.Wire(teleport.gameObject.AddComponent<Button>(), teleport.Activate));
				Assert.True(host.RunUntil(() => player.position == gate));
				Assert.True(cap == null);
				Assert.False(arrow.GetComponent<Renderer>().enabled);
				Assert.Equal(ObjectiveType.NONE, navigation.CurrentObjective().type);
				context.dispatcher.Dispatch(new TeleportEvent(TeleportEvent.SET_DESTINATION, CustomPlaceEnum.PADDOCK, paddock, gate, Quaternion.LookRotation(paddock - gate), MapEnum.TUTORIAL, 0));
				Assert.True(guide.guidePanel.activeSelf);
				EngineLoop.Press(guide.guidePanel.GetComponentInChildren<Button>().gameObject);
				EngineLoop.Frame();
				Assert.Equal(ObjectiveType.NONE, navigation.CurrentObjective().type);
				Assert.False(guide.guidePanel.activeSelf);
				Assert.Equal(new[] { Vector2.zero, Vector2.zero }, path.Points);
				Assert.False(arrow.GetComponent<Renderer>().enabled);
			}
		}

		[Fact]
		public void ThePowerUpsOwnedAreEquippedAtTheStartTheirButtonBoostsAndSpendsThemOnTheServerAndABoughtOneIsEquipped()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player server = host.CreatePlayer();
				server.items[PowerUpModel.BOOSTER_ID] = 1;
				server.items[PowerUpModel.JUMPER_ID] = 1;
				MainContext context = host.EnterGame();
				PowerUpModel powerUps = context.GetModel<PowerUpModel>();
				PlayerModel player = context.GetModel<PlayerModel>();
				Assert.Equal(PowerUpModel.POWER_UP_TYPE.BOOSTER, powerUps.powerUpOne);
				Assert.Equal(PowerUpModel.POWER_UP_TYPE.JUMPER, powerUps.powerUpTwo);
				SpeedButtonsMediator speedButtons = SpeedButtons();
				SwitchPowerUpButtonMediator switchButton = Put<SwitchPowerUpButtonMediator>("Switch power-ups", delegate(SwitchPowerUpButtonMediator mediator)
				{
					mediator.image = mediator.gameObject.AddComponent<Image>();
					mediator.button = mediator.GetComponent<Button>();
				});
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.MAP));
				Assert.False(switchButton.button.enabled);
				RewardTests.ChangeState(context, ApplicationState.IN_GAME);
				Assert.True(switchButton.image.enabled && switchButton.button.enabled);

				speedButtons.OnPressSpeedUp();
				speedButtons.OnReleaseSpeedUp();
				float walk = player.speedArray[player.speedIndex];
				EngineLoop.Press(switchButton.button.gameObject);
				Assert.False(speedButtons.buttonSpeedUpButton.interactable);
				Assert.True(host.RunUntil(() => player.currentSpeed > walk * 1.1f));
				Assert.Equal(PowerUpModel.POWER_UP_TYPE.JUMPER, powerUps.powerUpOne);
				Assert.True(host.RunUntil(() => speedButtons.buttonSpeedUpButton.interactable && player.currentSpeed == walk));
				EngineLoop.Press(switchButton.button.gameObject);
				Assert.Equal(PowerUpModel.POWER_UP_TYPE.NONE, powerUps.powerUpOne);
				Assert.True(host.RunUntil(() => server.items[PowerUpModel.BOOSTER_ID] == 0 && server.items[PowerUpModel.JUMPER_ID] == 0));
				EngineLoop.Press(switchButton.button.gameObject);
				Assert.True(speedButtons.buttonSpeedUpButton.interactable);

				context.dispatcher.Dispatch(new PlayerItemEvent(StoreEvent.BUY_ITEM, new List<uint> { PowerUpModel.BOOSTER_ID }, SourceType.SHOP, new List<bool> { false }, 0, false));
				Assert.True(host.RunUntil(() => powerUps.powerUpOne == PowerUpModel.POWER_UP_TYPE.BOOSTER));

				context.dispatcher.Dispatch(new PowerUpEvent(PowerUpEvent.CHANGE_POWER_UPS_FOR_ACTIVITY, new List<PowerUpModel.POWER_UP_TYPE> { PowerUpModel.POWER_UP_TYPE.STAMINER }));
				context.dispatcher.Dispatch(new MVCEvent<PowerUpModel.POWER_UP_TYPE>(PowerUpEvent.ACTIVATE_POWER_UP, PowerUpModel.POWER_UP_TYPE.STAMINER));
				context.dispatcher.Dispatch(new MVCEvent<PowerUpModel.POWER_UP_TYPE>(PowerUpEvent.DEACTIVATE_POWER_UP, PowerUpModel.POWER_UP_TYPE.STAMINER));
				Assert.Equal(PowerUpModel.POWER_UP_TYPE.NONE, powerUps.powerUpOne);
				context.dispatcher.Dispatch(new MVCEvent(PowerUpEvent.RESTORE_POWER_UPS));
				Assert.False(powerUps.isInActivity);

				context.dispatcher.Dispatch(new NavigationEvent(NavigationEvent.ADD_OBJECTIVE, new Objective(ObjectiveType.CHALLENGE)));
				Assert.False(switchButton.image.enabled || switchButton.button.enabled);
			}
		}

		[Fact]
		public void AHardFenceReachedWithoutTheJumpTimedIsFailedAndExhaustsTheHorse()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().horses[0].skillpoints = new int[] { 500, 500, 500 };
				MainContext context = host.EnterGame();
				PlayerModel player = context.GetModel<PlayerModel>();
				for (int i = 0; i < 3; i++)
				{
					context.dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.ACCELERATE, true));
				}
				Put<ObstacleMediator>("Wall", delegate(ObstacleMediator fence)
				{
					fence.type = ObstacleType.HARD;
					fence.transform.position = new Vector3(0f, 0f, 20f);
				});
				List<bool> jumps = new List<bool>();
				player.jumpSucceeded.Bind(jumps.Add);

				Assert.True(host.RunUntil(() => player.playerJumpState == PlayerJumpStateEnum.PREPARE));
				Assert.True(player.jumpButtonActive);
				Assert.True(host.RunUntil(() => player.isJumping));
				Assert.True(host.RunUntil(() => player.isExhausted));
				Assert.Empty(jumps);
				Assert.Equal(PlayerModel.PACES[PaceNames.TROT].index, player.speedIndex);
				Assert.Equal(0f, player.stamina);
			}
		}

		[Fact]
		public void ThePaceStaysBetweenIdleAndSprintAndTheHorseBrakesOnlyWhenMovingAndNotJumping()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				PlayerModel player = context.GetModel<PlayerModel>();
				context.dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.DECELERATE, true));
				Assert.Equal(PlayerModel.PACES[PaceNames.IDLE].index, player.speedIndex);
				for (int i = 0; i < 7; i++)
				{
					context.dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.ACCELERATE, true));
				}
				Assert.Equal(PlayerModel.PACES[PaceNames.SPRINT].index, player.speedIndex);
				context.dispatcher.Dispatch(new MVCEvent<float>(PlayerEvent.SET_SPEED, 3f));
				Assert.Equal(PlayerModel.PACES[PaceNames.TROT].index, player.speedIndex);

				context.dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE));
				Assert.False(player.isBraking);
				Assert.True(host.RunUntil(() => player.currentSpeed > 1f));
				context.dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, PlayerJumpStateEnum.JUMP, 1f));
				context.dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE));
				Assert.False(player.isBraking);
				context.dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, PlayerJumpStateEnum.NONE, 1f));
				context.dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE));
				Assert.True(player.isBraking);
			}
		}

		[Fact]
		public void TheReinsHangFromTheRidersHandsAndTheHorsesNeckAndHeadFollowTheHorseAndTakeTheirMaterialFromTheData()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer();
				MainContext context = host.EnterGame();
				PlayerModel player = context.GetModel<PlayerModel>();
				ReinsMediator reins = player.agent.actor.gameObject.GetComponent<ReinsMediator>();
				Assert.Equal(4, reins.LeftReinsControlPointGOs.Count);
				GPUReinsView view = reins.GetComponent<GPUReinsView>();
				Material material = GameHost.Field<List<Material>>(view, "_reinsMaterials")[0];
				Assert.Equal(new Vector2(1f, 8f), material.mainTextureScale);
				Assert.Equal(new Vector2(0f, 0.5f), material.mainTextureOffset);
				Assert.Equal(0.03f, GameHost.Field<float>(view, "_width"));

				Transform head = GameObject.Find("Bip_Horse Head").transform;
				Vector3 start = head.position;
				context.dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.ACCELERATE, true));
				context.dispatcher.Dispatch(new MVCEvent<float>(PlayerEvent.TURN, 90f));
				Assert.True(host.RunUntil(() => player.rotation.eulerAngles.y > 89f));

				Vector3 expected = head.position + head.rotation * new Vector3(0.09f, 0.43f, 0.08f);
				Assert.True(Vector3.Distance(start, head.position) > 0.5f);
				Assert.True(Vector3.Distance(expected, reins.LeftReinsControlPointGOs[3].transform.position) < 0.001f);
				Assert.Equal("ReinsControlPoint_R_3", reins.RightReinsControlPointGOs[3].name);
			}
		}

		private static void PopupParts(StandardPopup popup, PopUpNames id)
		{
			popup.nameId = id;
			popup.root = popup.gameObject;
			popup.validationButton = new GameObject(id + " validation").AddComponent<Button>();
			popup.cancelButton = new GameObject(id + " cancel").AddComponent<Button>();
		}

		[Fact]
		public void AMarkerButtonOnTheMapGuidesToItsPlaceAndItsFastTravelIsPaidTeleportsThereAndEndsTheGuideButNotWithTooLittle()
		{
			using (GameHost host = new GameHost())
			{
				GameServer.Player account = host.CreatePlayer();
				account.softCurrency = 60;
				MainContext context = host.EnterMap();
				NavigationModel navigation = context.GetModel<NavigationModel>();
				PlayerModel player = context.GetModel<PlayerModel>();
				ApplicationModel application = context.GetModel<ApplicationModel>();
				GuideToCustomPlacePopup guide = Put<GuideToCustomPlacePopup>("Guide", delegate(GuideToCustomPlacePopup popup)
				{
					PopupParts(popup, PopUpNames.CUSTOM_PLACE_GUIDE);
					popup.fastTravelButton = new GameObject("Fast travel").AddComponent<Button>();
					popup.teleportButtonMediator = Put<TeleportButtonMediator>("Teleport", None);
				});
				Text price = new GameObject("Price").AddComponent<Text>();
				StandardPopup confirmation = Put<StandardPopup>("Confirmation", delegate(StandardPopup popup)
				{
					PopupParts(popup, PopUpNames.BUYING_CONFIRMATION);
					price.transform.SetParent(popup.transform);
				});
				GetCurrencyPopup getCurrency = Put<GetCurrencyPopup>("Get currency", delegate(GetCurrencyPopup popup)
				{
					PopupParts(popup, PopUpNames.GET_CURRENCY);
					popup.currencyTranslations = new GetCurrencyTranslations();
				});
				MarkerButtonMediator marker = Put<MarkerButtonMediator>("Paddock marker", delegate(MarkerButtonMediator mediator)
				{
					mediator.activityTranslations = new ActivityTranslations();
					mediator.buyingConfirmationTranslations = new BuyingConfirmationTranslations();
				});
				GameHost.Wire(marker.gameObject.AddComponent<Button>(), marker.Activate);
				Vector3 paddock = new Vector3(-40f, 0f, 0f);
				Vector3 gate = new Vector3(-30f, 0f, 0f);
				marker.SetCustomPlace(CustomPlaceEnum.PADDOCK, paddock, MapEnum.TUTORIAL, paddock, gate, Quaternion.LookRotation(paddock - gate), 0);

				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.MAP));
				EngineLoop.Press(marker.gameObject);
				Assert.Same(guide, UIManager.PopupManager.instance.GetCurrentView());
				EngineLoop.Press(guide.validationButton.gameObject);
				Assert.Equal(ApplicationState.IN_GAME, application.applicationState);
				Assert.Equal(new[] { paddock }, context.GetModel<NavigationModel>().CurrentObjective().destinations);

				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.MAP));
				EngineLoop.Press(marker.gameObject);
				EngineLoop.Press(guide.fastTravelButton.gameObject);
				Assert.Same(confirmation, UIManager.PopupManager.instance.GetCurrentView());
				Assert.Equal("50", price.text);
				EngineLoop.Press(confirmation.validationButton.gameObject);
				Assert.True(host.RunUntil(() => player.position == gate));
				Assert.Equal(ApplicationState.IN_GAME, application.applicationState);
				Assert.Null(UIManager.PopupManager.instance.GetCurrentView());
				Assert.Equal(10, context.GetModel<CurrencyModel>().softCurrency);
				Assert.Equal(10, account.softCurrency);
				Assert.Equal(ObjectiveType.NONE, navigation.CurrentObjective().type);

				Vector3 lookout = new Vector3(-30f, 0f, 30f);
				marker.SetCustomPlace(CustomPlaceEnum.PADDOCK, paddock, MapEnum.TUTORIAL, paddock, lookout, Quaternion.identity, 0);
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.MAP));
				EngineLoop.Press(marker.gameObject);
				EngineLoop.Press(guide.fastTravelButton.gameObject);
				EngineLoop.Press(confirmation.validationButton.gameObject);
				Assert.Same(getCurrency, UIManager.PopupManager.instance.GetCurrentView());
				Assert.True(host.RunUntil(() => context.GetService<Prisaro.Service.NetworkService>().paused));
				Assert.Equal(gate, player.position);
				Assert.Equal(10, context.GetModel<CurrencyModel>().softCurrency);
				Assert.Equal(10, account.softCurrency);
				Assert.Equal(ObjectiveType.NONE, navigation.CurrentObjective().type);
			}
		}
	}
}
