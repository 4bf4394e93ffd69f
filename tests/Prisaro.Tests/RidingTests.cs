using System.Collections.Generic;
using Assets.Source.Mediator.Map;
using Assets.Source.Type.Enum;
using Assets.Source.View.Button.SpeedButton;
using Ownion.Event;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Mediator;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using UIManager.InputSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Prisaro.Tests
{
	[Collection("Engine")]
	public class RidingTests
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

		private static void InGame(MainContext context)
		{
			context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
			EngineLoop.Frame();
		}

		private static SpeedButtonsMediator SpeedButtons()
		{
			SpeedButtonsMediator speedButtons = View<SpeedButtonsMediator>("Speed buttons");
			speedButtons.buttonSpeedUpButton = new GameObject("Speed up").AddComponent<Button>();
			speedButtons.buttonSpeedDownButton = new GameObject("Speed down").AddComponent<Button>();
			speedButtons.paceLevelMarker = new GameObject("Pace").AddComponent<Image>();
			ControlContainer container = new GameObject("Buttons").AddComponent<ControlContainer>();
			speedButtons.controlModeContainers = new List<ControlContainer> { container };
			return Show(speedButtons);
		}

		[Fact]
		public void TheHorseRiddenOnTheMapChangesPaceMovesTurnsBrakesJumpsAndSpendsItsStamina()
		{
			using (GameHost host = new GameHost())
			{
				host.CreatePlayer().horses[0].skillpoints = new int[] { 500, 500, 500 };
				MainContext context = host.EnterMap();
				PlayerModel player = context.GetModel<PlayerModel>();
				InGame(context);
				SpeedButtonsMediator speedButtons = SpeedButtons();
				context.dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
				float fullStamina = player.stamina;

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

				ObstacleMediator obstacle = View<ObstacleMediator>("Fence");
				obstacle.transform.position = player.position + player.direction * 12f;
				obstacle.transform.rotation = player.rotation;
				Show(obstacle);
				player.agent.actor.gameObject.AddComponent<PlayerJumpMediator>();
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

				Show(View<TempPlayerStaminaMediator>("Stamina").gameObject.AddComponent<Image>().GetComponent<TempPlayerStaminaMediator>());
				Assert.Equal(fullStamina, player.stamina);
			}
		}

		[Fact]
		public void APlaceChosenAsDestinationIsPointedByThePathTheArrowTheCapsAndTheGuidePanelAndReachedByTeleport()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				PlayerModel player = context.GetModel<PlayerModel>();
				NavigationModel navigation = context.GetModel<NavigationModel>();
				InGame(context);
				Camera camera = new GameObject("Main camera").AddComponent<Camera>();
				context.dispatcher.Dispatch(new CameraEvent(CameraEvent.REGISTER_CAMERA, UniqueCameraId.MAIN, camera));
				NavigationArrowMediator arrow = Show(View<NavigationArrowMediator>("Arrow"));
				NavigationCapsMediator caps = View<NavigationCapsMediator>("Caps");
				caps.capsPrefab = new GameObject("Cap");
				caps.capsPrefab.AddComponent<RectTransform>();
				Show(caps);
				NavigationGuidePanelMediator guide = View<NavigationGuidePanelMediator>("Guide");
				guide.guidePanel = new GameObject("Guide panel");
				guide._arrowOnButton = new GameObject("Arrow on").AddComponent<Button>();
				guide._arrowOffButton = new GameObject("Arrow off").AddComponent<Button>();
				Show(guide);
				UILineRenderer path = View<PathRendererMediator>("Path").gameObject.AddComponent<UILineRenderer>();
				Show(path.GetComponent<PathRendererMediator>());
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

				guide.ArrowOffHandler();
				Assert.False(arrow.GetComponent<Renderer>().enabled);
				Assert.True(guide._arrowOnButton.gameObject.activeSelf);
				guide.ArrowOnHandler();
				Assert.True(arrow.GetComponent<Renderer>().enabled);

				Show(View<TeleportButtonMediator>("Teleport")).Activate();
				EngineLoop.Frame();
				Assert.Equal(gate, player.position);
				Assert.False(cap.activeSelf);
				Assert.False(arrow.GetComponent<Renderer>().enabled);
				guide.StopGuide();
				EngineLoop.Frame();
				Assert.Null(navigation.CurrentObjective());
				Assert.False(guide.guidePanel.activeSelf);
				Assert.Equal(new[] { Vector2.zero, Vector2.zero }, path.Points);
				Assert.False(arrow.GetComponent<Renderer>().enabled);
			}
		}

		[Fact]
		public void PowerUpsAreSwitchedActivatedDeactivatedAndRestoredWhileTheirButtonShowsOutsideChallenges()
		{
			using (GameHost host = new GameHost())
			{
				MainContext context = host.EnterMap();
				PowerUpModel powerUps = context.GetModel<PowerUpModel>();
				InGame(context);
				SpeedButtonsMediator speedButtons = SpeedButtons();
				SwitchPowerUpButtonMediator switchButton = View<SwitchPowerUpButtonMediator>("Switch power-ups");
				switchButton.image = switchButton.gameObject.AddComponent<Image>();
				switchButton.button = switchButton.GetComponent<Button>();
				Show(switchButton);
				context.dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.MAP));
				Assert.False(switchButton.button.enabled);
				InGame(context);
				Assert.True(switchButton.image.enabled && switchButton.button.enabled);

				context.dispatcher.Dispatch(new PowerUpEvent(PowerUpEvent.CHANGE_POWER_UPS, new List<PowerUpModel.POWER_UP_TYPE> { PowerUpModel.POWER_UP_TYPE.BOOSTER, PowerUpModel.POWER_UP_TYPE.JUMPER }));
				Assert.Equal(PowerUpModel.POWER_UP_TYPE.JUMPER, powerUps.powerUpTwo);
				context.dispatcher.Dispatch(new MVCEvent<PowerUpModel.POWER_UP_TYPE>(PowerUpEvent.ACTIVATE_POWER_UP, PowerUpModel.POWER_UP_TYPE.BOOSTER));
				Assert.False(speedButtons.buttonSpeedUpButton.interactable);
				Assert.True(host.RunUntil(() => speedButtons.buttonSpeedUpButton.interactable));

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
				MainContext context = host.EnterMap();
				PlayerModel player = context.GetModel<PlayerModel>();
				InGame(context);
				context.dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
				for (int i = 0; i < 3; i++)
				{
					context.dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.ACCELERATE, true));
				}
				ObstacleMediator fence = View<ObstacleMediator>("Wall");
				fence.type = ObstacleType.HARD;
				fence.transform.position = new Vector3(0f, 0f, 20f);
				Show(fence);
				player.agent.actor.gameObject.AddComponent<PlayerJumpMediator>();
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
	}
}
