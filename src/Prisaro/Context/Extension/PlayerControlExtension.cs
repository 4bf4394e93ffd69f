using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Type;
using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using UnityEngine;

namespace Prisaro.Context.Extension
{
	public class PlayerControlExtension : AbstractContextExtension
	{
		private static readonly string PLAYER_PREFAB = "Prefabs/Player/Player";
		private static readonly float ACCELERATION = 6f;
		private static readonly float ANGULAR_SPEED = 120f;
		private static readonly float VISION_RADIUS = 40f;
		private static readonly float JUMP_LENGTH = 1f;
		private static readonly float BRAKE_LENGTH = 0.8f;
		private static readonly PlayerModel.AnimationEnum[,] JUMPS = new PlayerModel.AnimationEnum[,] {
			{ PlayerModel.AnimationEnum.JUMP_WALK_LOW, PlayerModel.AnimationEnum.JUMP_WALK_LOW, PlayerModel.AnimationEnum.JUMP_WALK_LOW },
			{ PlayerModel.AnimationEnum.JUMP_TROT_LOW, PlayerModel.AnimationEnum.JUMP_TROT_MEDIUM, PlayerModel.AnimationEnum.JUMP_TROT_HIGH },
			{ PlayerModel.AnimationEnum.JUMP_GALLOP_MODERATE_LOW, PlayerModel.AnimationEnum.JUMP_GALLOP_MODERATE_MEDIUM, PlayerModel.AnimationEnum.JUMP_GALLOP_MODERATE_HIGH },
			{ PlayerModel.AnimationEnum.JUMP_GALLOP_SPEED_LOW, PlayerModel.AnimationEnum.JUMP_GALLOP_SPEED_MEDIUM, PlayerModel.AnimationEnum.JUMP_GALLOP_SPEED_HIGH }
		};
		private static readonly PlayerModel.AnimationEnum[] BRAKES = new PlayerModel.AnimationEnum[] {
			PlayerModel.AnimationEnum.BRAKE_WALK_END, PlayerModel.AnimationEnum.BRAKE_TROT_END,
			PlayerModel.AnimationEnum.BRAKE_GALLOP_MOD_END, PlayerModel.AnimationEnum.BRAKE_GALLOP_SPEED_END
		};

		private PlayerModel _playerModel;

		public override void BindExtensionModels()
		{
			BindModel<PlayerModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<PlayerSpeedController>(PlayerEvent.ACCELERATE);
			BindController<PlayerSpeedController>(PlayerEvent.DECELERATE);
			BindController<PlayerSpeedController>(PlayerEvent.SET_SPEED);
			BindController<PlayerBrakeController>(PlayerEvent.START_BRAKE);
			BindController<PlayerBrakeController>(PlayerEvent.START_BRAKE_FULL);
			BindController<PlayerFreezeController>(PlayerEvent.FREEZE);
			BindController<PlayerTurnController>(PlayerEvent.TURN);
			BindController<PlayerExhaustController>(PlayerEvent.EXHAUST);
			BindController<TeleportController>(TeleportEvent.TELEPORT_TO_DESTINATION);
			BindController<TeleportController>(TeleportEvent.TELEPORT_TO_POSITION);
			BindController<PlayerJumpStateController>(JumpEvent.SET_STATE);
			BindController<PlayerJumpStateController>(JumpEvent.SET_BUTTON);
		}

		public override void BindExtensionServices()
		{
			RegisterService(new PlayerStickService());
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			_playerModel = context.GetModel<PlayerModel>();
			foreach (PlayerPace pace in PlayerModel.PACES.Values)
			{
				_playerModel.speedArray[pace.index] = pace.name == PaceNames.IDLE ? pace.speed : pace.speedMax;
			}

			GameObject horse = Object.Instantiate(Resources.Load<GameObject>(PLAYER_PREFAB));
			Actor actor = new Actor(horse, new Engine());
			actor.engine.acceleration = ACCELERATION;
			actor.engine.angularSpeed = ANGULAR_SPEED;
			Body body = new Body();
			body.boundingSphereRadius = 1f;
			Vision vision = new Vision();
			vision.visionFieldOfView = 360f;
			vision.visionSphereRadius = VISION_RADIUS;

			LocomotionModule locomotion = new LocomotionModule(actor);
			locomotion.Drive(_playerModel.speedArray);
			AnimationModule animation = new AnimationModule(horse.GetComponent<Animator>());
			animation.AddTrigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.JUMP_LOW], JUMP_LENGTH, () => JumpState(0));
			animation.AddTrigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.JUMP_MEDIUM], JUMP_LENGTH, () => JumpState(1));
			animation.AddTrigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.JUMP_HIGH], JUMP_LENGTH, () => JumpState(2));
			animation.AddTrigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.BRAKE], BRAKE_LENGTH, BrakeState);

			Agent agent = new Agent();
			agent.actor = actor;
			agent.AddModule(new BodyModule(Vector3.zero, Quaternion.identity, body));
			agent.AddModule(locomotion);
			agent.AddModule(new NavigationModule());
			agent.AddModule(animation);
			agent.AddModule(new VisionModule(vision));
			agent.AddModule(new ActivationModule(new Activation()));
			new Environment().AddAgent(agent);

			dispatcher.Dispatch(new MVCEvent<Agent>(PlayerEvent.SET_AGENT, agent));
		}

		private string JumpState(int height)
		{
			return PlayerModel.ANIMATIONS[JUMPS[PaceRow(), height]].state;
		}

		private string BrakeState()
		{
			return PlayerModel.ANIMATIONS[BRAKES[PaceRow()]].state;
		}

		private int PaceRow()
		{
			return System.Math.Min(System.Math.Max(_playerModel.speedIndex - 1, 0), BRAKES.Length - 1);
		}
	}
}
