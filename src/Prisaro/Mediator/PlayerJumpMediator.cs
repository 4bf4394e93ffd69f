/*
 * Drives the player's jump over obstacles each frame: it picks the nearest obstacle seen by vision
 * that lies inside its jump window straight ahead, decides whether to prepare, perform, fail or
 * brake for it, and reports each decision as dispatcher events. Vision updates refill _agentSet,
 * Update searches it while no obstacle is current, and the obstacle model's current field then
 * feeds CanJump, CanPrepareJump and CanExecuteJump. Jump saves the speed index and acceleration
 * factors, forces a fast change to jump speed and starts two timers; the acceleration timer puts
 * the factors back, and the end of any jump animation returns control and speed. ResetJumpState
 * asks for the current obstacle to be cleared so the search starts again.
 */
using Ownion.Event;
using Prisaro.Event;
using Ownion.Mediator;
using UnityEngine;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Avocadow.Type;
using Avocadow.AI.Core.Msa.Updater;
using UnityEngine.UI;
using Prisaro.Model;
using Prisaro.Type;
using ExtensionMethods;

namespace Prisaro.Mediator
{
	[AddComponentMenu("Scripts/Prisaro/Mediator/Player/Jump")]
	public class PlayerJumpMediator : AbstractMediator
	{
		private PlayerModel _playerModel;
		private HorsesModel _horsesModel;
		/// <summary>
		/// Speed sent with SET_SPEED for the duration of a jump.
		/// </summary>
		private float _jumpSpeed = 13f;
		private float _jumpDuration = 1f;
		/// <summary>
		/// Largest folded angle, in degrees, between the player's heading and a non-circular
		/// obstacle that still allows a jump.
		/// </summary>
		private float _maxAngle = 70f;
		private ObstacleModel _obstacleModel;
		/// <summary>
		/// Speed index at take-off, used to pick the landing speed from speedArray.
		/// </summary>
		private int _currentSpeedIndex;
		private Timer _timer;
		private Timer _accelerationFactorTimer;
		private float _oldAccSpeedFactor;
		private float _oldDeccSpeedFactor;
		private bool _exhaustPlayerAfterJump;
		private bool _jumpSucceeded;
		/// <summary>
		/// Near agents from the vision module, filtered to obstacles in BindVision.
		/// </summary>
		private AgentSet _agentSet = new AgentSet();
		private readonly float _restoreAccelerationFactorDuration = 0.55f;
		/// <summary>
		/// Distance to a non-jumpable obstacle under which a full brake is triggered.
		/// </summary>
		private readonly float _distanceStopAtHigherObstacle = 6.5f;
		/// <summary>
		/// Obstacle a full brake was already dispatched for, so the brake fires once per obstacle;
		/// cleared by ResetJumpState.
		/// </summary>
		private ObstacleMediator _currentDeactivatedObstacle;

		public PlayerJumpMediator()
		{
		}

		public override void Initialize()
		{
			_playerModel = GetModel<PlayerModel>();
			_obstacleModel = GetModel<ObstacleModel>();
			_horsesModel = GetModel<HorsesModel>();
			if (_playerModel.agent != null) {
				BindAnimation();
				BindVision();
			} else {
				Dispatcher.BindCallback(PlayerEvent.SET_AGENT, SetAgentHandler);
			}
		}

		public void Update()
		{
			// With no current obstacle only the search runs; the decisions below all dereference
			// _obstacleModel.current.
			if (_obstacleModel.current == null) {
				GetNearestObstacle();
			} else if (CanJump()) {
				if (HasLevelAndPS()) {
					// Manual preparation needs no auto jump, the NONE state, a jumpable obstacle
					// at a good angle and an arrival inside the preparation time; the time scale
					// slows the approach as the player nears the take-off distance.
					if (!_playerModel.hasAutoJump && CanPrepareJump() && _playerModel.playerJumpState == PlayerJumpStateEnum.NONE && _obstacleModel.current.isJumpable && IsAngleOk()) {
						Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, PlayerJumpStateEnum.PREPARE, GetPreJumpTimeScale()));
						Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_BUTTON, true));
						Dispatcher.Dispatch(new MVCEvent<float>(PlayerEvent.SET_SPEED, _playerModel.locomotionModule.engine.speed));
					}
					// Take-off happens once the player is inside the minimum distance; only auto
					// jump or a prepared or clicked manual jump with canJump succeeds, every other
					// case goes through FailJump.
					if (CanExecuteJump()) {
						if (_playerModel.hasAutoJump) {
							if (_obstacleModel.current.isJumpable && IsAngleOk()) {
								Jump(true);
							} else {
								FailJump();
							}
						} else if (_playerModel.playerJumpState == PlayerJumpStateEnum.PREPARE || _playerModel.playerJumpState == PlayerJumpStateEnum.CLICK) {
							if (_playerModel.canJump) {
								Jump(true);
							} else {
								FailJump();
							}
						} else {
							FailJump();
						}
					}
					if (_playerModel.playerJumpState == PlayerJumpStateEnum.PREPARE || _playerModel.playerJumpState == PlayerJumpStateEnum.CLICK) {
						// current is tested first so IsAngleOk is not reached without an obstacle.
						if (_obstacleModel.current == null || !IsAngleOk()) {
							Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, PlayerJumpStateEnum.NONE, 1f));
							Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_BUTTON, false));
						}
					}
				} else if (_currentDeactivatedObstacle != _obstacleModel.current && CanExecuteStopInFrontOfObstacle()) {
					Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
					_currentDeactivatedObstacle = _obstacleModel.current;
				}
			} else {
				ResetJumpState();
			}
		}

		private void SetAgentHandler(IEvent evt)
		{
			BindAnimation();
			BindVision();
		}

		private void BindAnimation()
		{
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_WALK_LOW].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_TROT_LOW].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_TROT_MEDIUM].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_TROT_HIGH].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_GALLOP_MODERATE_LOW].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_GALLOP_MODERATE_MEDIUM].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_GALLOP_MODERATE_HIGH].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_GALLOP_SPEED_LOW].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_GALLOP_SPEED_MEDIUM].state, StopJumpAnimationHandler);
			_playerModel.animationModule.BindAnimationEnded(PlayerModel.ANIMATIONS[PlayerModel.AnimationEnum.JUMP_GALLOP_SPEED_HIGH].state, StopJumpAnimationHandler);
		}

		private void BindVision()
		{
			_playerModel.visionModule.changed.Bind(VisionSynchronized);
			// Keeps only agents whose team exists and is named "Obstacle".
			_agentSet.Where((x) => {
				return x.team != null && string.Compare(x.team.name, "Obstacle") == 0;
			});
		}

		public void VisionSynchronized(VisionModule vision)
		{
			// Rebuilt from scratch on each vision change, so _agentSet holds only the agents seen
			// in the latest update.
			_agentSet.Reset();
			_agentSet.SetNearAgentList(vision.Owner.environment, vision.nearAgentsId, vision.nearAgentsDistance);
		}

		private void GetNearestObstacle()
		{
			ObstacleMediator nearest = null;
			float nearestDistSqr = Mathf.Infinity;
			// Every agent in the set must carry an ObstacleMediator; a missing component reaches
			// GetDistanceMin as null and throws.
			for (int i = 0; i < _agentSet.Count; i++) {
				ObstacleMediator currentObstacle = _agentSet[i].actor.gameObject.GetComponent<ObstacleMediator>();
				float distanceMax = GetDistanceMax(currentObstacle);
				// Keeps obstacles the forward ray reaches at the maximum distance but not at the
				// minimum one, i.e. lying inside the jump window; with distanceMin 3 and
				// distanceMax 5 that window runs from 3 to 8 units ahead.
				if (IsCrossingObstacle(currentObstacle, distanceMax) && !IsCrossingObstacle(currentObstacle, GetDistanceMin(currentObstacle))) {
					float distance = (currentObstacle.transform.position - transform.position).sqrMagnitude;
					if (distance < nearestDistSqr) {
						nearest = currentObstacle;
						nearestDistSqr = distance;
					}
				}
			}
			// Dispatched even when nearest is null, which leaves the model without a current
			// obstacle.
			Dispatcher.Dispatch(new MVCEvent<ObstacleMediator>(ObstacleEvent.SET_CURRENT, nearest));
		}

		private bool IsAngleOk()
		{
			bool angleIsOk = GetAngleWithObstacle(_obstacleModel.current) < _maxAngle;
			// Circular obstacles look the same from any side, so they pass whatever the angle.
			if (_obstacleModel.current.shape.Equals(Prisaro.Type.Enum.ObstacleShape.CIRCULAR)) {
				angleIsOk = true;
			}
			return angleIsOk;
		}

		private bool CanJump()
		{
			// Speed indexes 0 and 1 can only jump SMALL obstacles.
			bool speedConditionIsSatisfied =
				(_playerModel.speedIndex > 1 || _obstacleModel.current.height == Type.Enum.ObstacleHeight.SMALL);
			return !_obstacleModel.current.isInRecover && 
				IsCrossingObstacle(_obstacleModel.current, GetDistanceMax(_obstacleModel.current)) && 
				IsAngleOk() && 
				speedConditionIsSatisfied;
		}

		private bool HasLevelAndPS()
		{
			bool inout = true;
			return _obstacleModel.current.isJumpable == inout;
		}

		private bool CanPrepareJump()
		{
			// Distance is measured along the heading to the obstacle line; dividing what is left
			// beyond distanceMin by the engine speed gives the time to take-off, e.g. (10 - 3) / 7
			// = 1.
			float obstacleDistance = Mathf.Sqrt(GetSqrDistanceFromObstacle(_obstacleModel.current));
			float timeBeforeDist = (obstacleDistance - GetDistanceMin(_obstacleModel.current)) / _playerModel.locomotionModule.engine.speed;
			return timeBeforeDist <= PlayerModel.JUMP_PREPARATION_TIME 
					&& obstacleDistance > GetDistanceMin(_obstacleModel.current)
					&& obstacleDistance < GetDistanceMax(_obstacleModel.current);
		}

		private bool CanExecuteJump()
		{
			float sqrDistance = GetSqrDistanceFromObstacle(_obstacleModel.current);
			float minDistance = GetDistanceMin(_obstacleModel.current);
			// Compared squared to avoid a square root; a heading that misses the obstacle line
			// yields 0 and also passes.
			return !_playerModel.isJumping && sqrDistance < minDistance * minDistance;
		}

		private bool CanExecuteStopInFrontOfObstacle()
		{
			float sqrDistance = GetSqrDistanceFromObstacle(_obstacleModel.current);
			float limitDistance = _distanceStopAtHigherObstacle;
			return !_playerModel.isJumping && sqrDistance < limitDistance * limitDistance;
		}

		private bool IsCrossingObstacle(ObstacleMediator obstacle, float distance)
		{
			
			// A LINE obstacle is the segment of length size along its right axis, tested against
			// the forward ray from the player; any other shape is a circle of diameter size on the
			// XZ plane.
			if (obstacle.shape.Equals(Type.Enum.ObstacleShape.LINE)) {
				return Math3d.AreLineSegmentsCrossing(
					_playerModel.position, 
					_playerModel.position + transform.forward * distance, 
					obstacle.transform.position + obstacle.transform.right * obstacle.size / 2f,
					obstacle.transform.position - obstacle.transform.right * obstacle.size / 2f);
			} else {
				return Math3d.LineTouchCircle (_playerModel.position.XZ(), _playerModel.position.XZ() + transform.forward.XZ() * distance, obstacle.transform.position.XZ(), obstacle.size / 2);
			}
		}

		private float GetSqrDistanceFromObstacle(ObstacleMediator obstacle)
		{
			
			Transform obstacleLocation = _obstacleModel.current.gameObject.transform;
			// c and d are the obstacle's end points and a to b is a 30-unit ray along the player's
			// rotation, all projected to XZ.
			Vector2 c = (obstacleLocation.position + obstacleLocation.right * _obstacleModel.current.size / 2).XZ();
			Vector2 d = (obstacleLocation.position - obstacleLocation.right * _obstacleModel.current.size / 2).XZ();
			Vector2 a = _playerModel.position.XZ();
			Vector2 b = (_playerModel.position + _playerModel.rotation * new Vector3 (0, 0, 1) * 30f).XZ();
			Vector2 intersectionPoint = new Vector2();
			if (get_line_intersection(c, d, a, b, out intersectionPoint)) {
				return (intersectionPoint - _playerModel.position.XZ()).sqrMagnitude;
			} else {
				// No hit within the segment and the 30-unit ray gives 0, the same value as
				// standing on the line.
				return 0;
			}
		}

		private float GetAngleWithObstacle(ObstacleMediator obstacle)
		{

			float angle = Vector3.Angle(obstacle.transform.forward, base.transform.forward);
			// Folds the angle into 0 to 90 so approaching from either side counts alike, e.g. 120
			// becomes 60.
			if (angle > 90) {
				return 180 - angle;
			} else {
				return angle;
			}
		}

		private void Jump(bool succeeded)
		{
			_jumpSucceeded = succeeded;
			Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, PlayerJumpStateEnum.JUMP, 1f));
			_currentSpeedIndex = _playerModel.speedIndex;
			// The factors are saved before being raised to 10 so RestoreAccelerationFactor can put
			// them back after 0.55.
			_oldAccSpeedFactor = _playerModel.locomotionModule.engine.accelerationFactor;
			_oldDeccSpeedFactor = _playerModel.locomotionModule.engine.deccelerationFactor;
			_playerModel.locomotionModule.engine.accelerationFactor = 10;
			_playerModel.locomotionModule.engine.deccelerationFactor = 10;
			Dispatcher.Dispatch(new MVCEvent<float>(PlayerEvent.SET_SPEED, _jumpSpeed));
			// A failed jump still disables the obstacle and plays the jump animation for its
			// height.
			Dispatcher.Dispatch(new MVCEvent(ObstacleEvent.DISABLE));
			
			//The animation played depends on obstacle height
			if (_obstacleModel.current.height == Type.Enum.ObstacleHeight.SMALL) {
				_playerModel.animationModule.Trigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.JUMP_LOW]);
			} else if (_obstacleModel.current.height == Type.Enum.ObstacleHeight.MEDIUM) {
				_playerModel.animationModule.Trigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.JUMP_MEDIUM]);
			} else if (_obstacleModel.current.height == Type.Enum.ObstacleHeight.HIGH) {
				_playerModel.animationModule.Trigger(PlayerModel.ANIMATION_PARAMETERS[PlayerModel.AnimationTriggerEnum.JUMP_HIGH]);
			}
			
			if (succeeded) {
				_playerModel.jumpSucceeded.Execute(true);
			}

			// Only a failed jump over a HARD obstacle leaves the player exhausted on landing.
			if (_obstacleModel.current.type.Equals(Prisaro.Type.Enum.ObstacleType.HARD) && !succeeded) {
				_exhaustPlayerAfterJump = true;
			} else {
				_exhaustPlayerAfterJump = false;
			}
			// Called after the JUMP state is dispatched so that, if the model already reads JUMP,
			// the state is not pushed back to NONE.
			ResetJumpState();

			_timer = new Timer(_jumpDuration, false, _playerModel.environment);
			_timer.ticked.Bind(StopJumpHandler);
			_timer.Start();

			_accelerationFactorTimer = new Timer(_restoreAccelerationFactorDuration, false, _playerModel.environment);
			_accelerationFactorTimer.ticked.Bind(RestoreAccelerationFactor);
			_accelerationFactorTimer.Start();
		}

		private void FailJump()
		{
			// A BREAKABLE obstacle is broken before the failed jump starts.
			if (_obstacleModel.current.type.Equals(Prisaro.Type.Enum.ObstacleType.BREAKABLE)) {
				Dispatcher.Dispatch(new MVCEvent(ObstacleEvent.BREAK));
			}

			Jump(false);
		}

		private void Brake()
		{
			Dispatcher.Dispatch(new MVCEvent(PlayerEvent.START_BRAKE_FULL));
			ResetJumpState();
		}

		private void ResetJumpState()
		{
			// Outside a jump the state and jump button return to NONE and off; during a jump the
			// state is left for the animation end to reset.
			if(_playerModel.playerJumpState != PlayerJumpStateEnum.JUMP)
			{
				Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, PlayerJumpStateEnum.NONE, 1f));
				Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_BUTTON, false));
			}
			
			Dispatcher.Dispatch(new MVCEvent<ObstacleMediator>(ObstacleEvent.SET_CURRENT, null));
			_playerModel.canJump = false;
			// The time scale goes back to 1 and the brake marker is cleared, so the next obstacle
			// starts from a normal state.
			_playerModel.environment.timeScale = 1f;
			_currentDeactivatedObstacle = null;
		}

		private void StopJumpAnimationHandler(Tuple<Animator, int> info)
		{
			// Each of the ten jump animations ends here, but only a jump in progress changes
			// anything.
			if (_playerModel.isJumping) {
				//Gives the control back to the player
				Dispatcher.Dispatch(new JumpEvent(JumpEvent.SET_STATE, PlayerJumpStateEnum.NONE, 1f));
				//If the player has jumped on a hard obtacle he's exhausted after jumping
				if(_exhaustPlayerAfterJump)
				{
					Dispatcher.Dispatch(new MVCEvent(PlayerEvent.EXHAUST));
				} else {
					//If the player was at sprint speed, he comes back to gallop after jumping
					if (_currentSpeedIndex == PlayerModel.PACES [Type.Enum.PaceNames.SPRINT].index) {
						// For example, if sprint had index 4 the landing speed would be read from
						// speedArray[3].
						_currentSpeedIndex--;
					}
					Dispatcher.Dispatch(new MVCEvent<float>(Event.PlayerEvent.SET_SPEED, _playerModel.speedArray[_currentSpeedIndex]));
					if(_jumpSucceeded)
					{
						Dispatcher.Dispatch(new MVCEvent(PlayerEvent.JUMP_REWARD));
					}
				}
				
			}
		}

		public void StopJumpHandler(Timer timer)
		{
		}

		public void RestoreAccelerationFactor(Timer timer)
		{
			_playerModel.locomotionModule.engine.accelerationFactor = _oldAccSpeedFactor;
			_playerModel.locomotionModule.engine.deccelerationFactor = _oldDeccSpeedFactor;
		}

		private float GetDistanceMin(ObstacleMediator obstacle)
		{
			if (obstacle == null) { throw new UnityException("Can't get minimum jump distance of a null obstacle"); }
			// This is where a null obstacle gets its exception, for both the minimum and the
			// maximum distance.
			return obstacle.distanceMin;
		}

		private float GetDistanceMax(ObstacleMediator obstacle)
		{
			// distanceMax on the obstacle is the window length beyond distanceMin, not an absolute
			// distance.
			return GetDistanceMin(obstacle) + obstacle.distanceMax;
		}

		private float GetPreJumpTimeScale()
		{
			float obstacleDistance = Mathf.Sqrt(GetSqrDistanceFromObstacle(_obstacleModel.current));
			// Uses currentSpeed, so with 6 units to go, a minimum of 3 and a speed of 6, the 0.5
			// left against a preparation time of 1 would give a scale of 0.5.
			float timeBeforeImpact = (obstacleDistance - GetDistanceMin(_obstacleModel.current)) / _playerModel.currentSpeed;
			if (timeBeforeImpact < PlayerModel.JUMP_PREPARATION_TIME) {
				return timeBeforeImpact / PlayerModel.JUMP_PREPARATION_TIME;
			} else {
				return 1f;
			}
		}

		/// <summary>
		/// Intersects segment p0 to p1 with segment p2 to p3; t is the position along the first, s
		/// along the second.
		/// </summary>
		bool get_line_intersection(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, out Vector2 result)
		{
			result = Vector2.zero;
			float s1_x, s1_y, s2_x, s2_y, s, t;
			s1_x = p1.x - p0.x;
			s1_y = p1.y - p0.y;
			s2_x = p3.x - p2.x;
			s2_y = p3.y - p2.y;
			// Parallel segments give a zero denominator, so s and t become NaN or infinite and the
			// range test below fails.
			s = (-s1_y * (p0.x - p2.x) + s1_x * (p0.y - p2.y)) / (-s2_x * s1_y + s1_x * s2_y);
			t = (s2_x * (p0.y - p2.y) - s2_y * (p0.x - p2.x)) / (-s2_x * s1_y + s1_x * s2_y);
			if (s >= 0 && s <= 1 && t >= 0 && t <= 1) {
				// The point is taken on p0 to p1, which in GetSqrDistanceFromObstacle is the
				// obstacle segment.
				result.Set(p0.x + (t * (s1_x)), p0.y + (t * (s1_y)));
				return true;
			}
			return false;
		}
	}
}
