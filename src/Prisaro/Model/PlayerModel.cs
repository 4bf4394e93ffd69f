/*
 * Holds the runtime state of the player's horse and publishes most changes through signals so
 * other code can react without polling. Assigning agent caches the AI modules it exposes and then
 * calls Initialize, so the agent must be set before any member that reads the locomotion engine or
 * actor is used. Static tables map animation and trigger enums to animator state paths and
 * parameter names, and map pace names to speed bands. The speed helpers convert between raw engine
 * speed, a slot in speedArray and a fractional pace value that can interpolate any other per-pace
 * array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OwnionPerf;
using Ownion.State;
using Signal;
using Ownion.Type;
using Ownion.Util;
using Ownion.Util.Logger;
using Avocadow.AI.Core;
using Avocadow.AI.Core.Msa;
using Avocadow.AI.Core.Msa.Module;
using Prisaro.Type;
using Random = UnityEngine.Random;
using Ownion.Model;
using Prisaro.Type.Enum;

namespace Prisaro.Model
{
  public class PlayerModel : AbstractStateModel
  {

    // ANIMATION ENUM AND CONSTANT
    
    public enum AnimationEnum
    {

      JUMP,
      JUMP_WALK_LOW,
      JUMP_TROT_LOW,
      JUMP_TROT_MEDIUM,
      JUMP_TROT_HIGH,
      JUMP_GALLOP_MODERATE_LOW,
      JUMP_GALLOP_MODERATE_MEDIUM,
      JUMP_GALLOP_MODERATE_HIGH,
      JUMP_GALLOP_SPEED_LOW,
      JUMP_GALLOP_SPEED_MEDIUM,
      JUMP_GALLOP_SPEED_HIGH,
      BRAKE_WALK_END,
      BRAKE_TROT_END,
      BRAKE_GALLOP_MOD_END,
      BRAKE_GALLOP_SPEED_END,
      PRANCING,
      PRANCING_BACK,
      REFUSE_FEAR,
      WHEEDLE
    };
    /// <summary>
    /// Animation lookup keyed by enum. Most entries give a full animator state path under the base
    /// layer, and JUMP gives only a short name. PRANCING_BACK and REFUSE_FEAR also pass a position
    /// offset along negative z with an identity rotation. Other code can use these offsets to place
    /// the horse for those clips.
    /// </summary>
    public static readonly Dictionary<AnimationEnum,PlayerAnimation> ANIMATIONS = new Dictionary<AnimationEnum, PlayerAnimation>() {
      { AnimationEnum.JUMP,                                 new PlayerAnimation("Jump") },
      { AnimationEnum.JUMP_WALK_LOW,                        new PlayerAnimation("Base Layer.Jump.JumpWalkLow") },
      { AnimationEnum.JUMP_TROT_LOW,                        new PlayerAnimation("Base Layer.Jump.JumpTrotLow") },
      { AnimationEnum.JUMP_TROT_MEDIUM,                     new PlayerAnimation("Base Layer.Jump.JumpTrotMed") },
      { AnimationEnum.JUMP_TROT_HIGH,                       new PlayerAnimation("Base Layer.Jump.JumpTrotHigh") },
      { AnimationEnum.JUMP_GALLOP_MODERATE_LOW,             new PlayerAnimation("Base Layer.Jump.JumpGallopModLow") },
      { AnimationEnum.JUMP_GALLOP_MODERATE_MEDIUM,          new PlayerAnimation("Base Layer.Jump.JumpGallopModMed") },
      { AnimationEnum.JUMP_GALLOP_MODERATE_HIGH,            new PlayerAnimation("Base Layer.Jump.JumpGallopModHigh") },
      { AnimationEnum.JUMP_GALLOP_SPEED_LOW,                new PlayerAnimation("Base Layer.Jump.JumpGallopSpeedLow") },
      { AnimationEnum.JUMP_GALLOP_SPEED_MEDIUM,             new PlayerAnimation("Base Layer.Jump.JumpGallopSpeedMed") },
      { AnimationEnum.JUMP_GALLOP_SPEED_HIGH,               new PlayerAnimation("Base Layer.Jump.JumpGallopSpeedHigh") },
      { AnimationEnum.BRAKE_WALK_END,                       new PlayerAnimation("Base Layer.Locomotion.BrakeWalkEnd") },
      { AnimationEnum.BRAKE_TROT_END,                       new PlayerAnimation("Base Layer.Locomotion.BrakeTrotEnd") },
      { AnimationEnum.BRAKE_GALLOP_MOD_END,                 new PlayerAnimation("Base Layer.Locomotion.BrakeGallopModEnd") },
      { AnimationEnum.BRAKE_GALLOP_SPEED_END,               new PlayerAnimation("Base Layer.Locomotion.BrakeGallopSpeedEnd") },
      { AnimationEnum.PRANCING,                             new PlayerAnimation("Base Layer.Prancing") },
      { AnimationEnum.PRANCING_BACK,                        new PlayerAnimation("Base Layer.PrancingBack", new Vector3( 0, 0, -1.9184f ), Quaternion.identity) },
      { AnimationEnum.REFUSE_FEAR,                          new PlayerAnimation("Base Layer.RefuseFear", new Vector3( 0, 0, -0.82149f ), Quaternion.identity) },
      { AnimationEnum.WHEEDLE,                              new PlayerAnimation("Base Layer.Wheedle") }
    };
    public enum AnimationTriggerEnum
    {

      SPEED,
      ANGLE,
      ANGLE_DIRECT,
      JUMP_LOW,
      JUMP_MEDIUM,
      JUMP_HIGH,
      PRANCING,
      PRANCING_BACK,
      REFUSE_FEAR,
      BRAKE,
      WHEEDLE
    };
    /// <summary>
    /// Animator parameter name for each trigger. isBraking reads the BRAKE entry to ask the
    /// animation module whether that parameter is currently locked.
    /// </summary>
    public static readonly Dictionary<AnimationTriggerEnum,string> ANIMATION_PARAMETERS = new Dictionary<AnimationTriggerEnum, string>() {
      { AnimationTriggerEnum.SPEED,                          "Speed" },
      { AnimationTriggerEnum.ANGLE,                          "Angle" },
      { AnimationTriggerEnum.ANGLE_DIRECT,                   "AngleDirect" },
      { AnimationTriggerEnum.JUMP_LOW,                       "JumpLow" },
      { AnimationTriggerEnum.JUMP_MEDIUM,                    "JumpMed" },
      { AnimationTriggerEnum.JUMP_HIGH,                      "JumpHigh" },
      { AnimationTriggerEnum.PRANCING,                       "Prancing" },
      { AnimationTriggerEnum.PRANCING_BACK,                  "PrancingBack" },
      { AnimationTriggerEnum.REFUSE_FEAR,                    "RefuseFear" },
      { AnimationTriggerEnum.BRAKE,                          "Brake" },
      { AnimationTriggerEnum.WHEEDLE,                        "Wheedle" }
    };

    /// <summary>
    /// Six pace bands whose speed ranges rise with the index. canBrake reads IDLE's speedMax (0.1)
    /// as the speed the horse must exceed before it can brake. Exhaust reads TROT's index (2) to
    /// pick a slot in speedArray.
    /// </summary>
    public static readonly Dictionary<PaceNames,PlayerPace> PACES = new Dictionary<PaceNames, PlayerPace> () {
      { PaceNames.IDLE,       new PlayerPace( 0, PaceNames.IDLE,        0f,     0.1f,   "Idle" ) },
      { PaceNames.WALK,       new PlayerPace( 1, PaceNames.WALK,        0.1f,   2f,     "Walk") },
      { PaceNames.TROT,       new PlayerPace( 2, PaceNames.TROT,        2.1f,   4.7f,   "Trot") },
      { PaceNames.GALLOP,     new PlayerPace( 3, PaceNames.GALLOP,      4.8f,   8.5f,     "Gallop") },
      { PaceNames.FAST_GALLOP,new PlayerPace( 4, PaceNames.FAST_GALLOP, 8.6f,   20f,     "FastGallop") },
      { PaceNames.SPRINT,     new PlayerPace( 5, PaceNames.SPRINT,      20.1f,  22f,    "Sprint") }
    };


    public static readonly float STAMINA_REGEN_RATIO            = 0.3f;
    public static readonly float STAMINA_BASE                   = 0f;
    public static readonly float STAMINA_STAT_VALUE             = 10f;

    // START
    public static readonly float STAMINA_TAP_CAPACITY_BEGINNER  = 14f;
    // FULL TAPS
    public static readonly float STAMINA_TAP_CAPACITY_EXPERT    = 40f;

    public static readonly float SPEED_THREASHOLD_RATIO         = 0.7f;

    // JUMP
    public static readonly float JUMP_DIFFICULTY_EXPERT         = 0.2f;
    public static readonly float JUMP_DIFFICULTY_BEGINNER       = 0.9f;
    public static readonly float JUMP_PREPARATION_TIME          = 1.5f;

    // LOCOMOTION
    public static readonly float MAX_SPEED_BEGINNER             = 11.6f;
    public static readonly float MAX_SPEED_EXPERT               = 20f;
    public static readonly float ROTATION_SMOOTHNESS            = 0.5f;
    /// <summary>
    /// Multiplier for the low-stamina threshold checked in the stamina setter. The threshold is
    /// staminaAccelerationCost times this value, so a cost of 2 gives a threshold of 6.
    /// </summary>
    public static readonly float STAMINA_TAP_TOLERENCE          = 3f;

    /// <summary>
    /// Deceleration factor that Exhaust writes into the locomotion engine when it forces the horse
    /// down to trot speed.
    /// </summary>
    private readonly float VERY_EXHAUSTED_DECCELERATION_SPEED = 3f;

    /// <summary>
    /// Written only through the agent property, which also refreshes every cached module below from
    /// it.
    /// </summary>
    private Agent _agent;

    private BodyModule        _bodyModule;
    private LocomotionModule  _locomotionModule;
    private NavigationModule  _navigationModule;
    private AnimationModule   _animationModule;
    private IKModule          _ikModule;
    private VisionModule      _visionModule;
    private AuditionModule    _auditionModule;

    private Avocadow.AI.Core.Msa.Environment _environment;
    

    /// <summary>
    /// One target speed per pace slot, with six entries matching the six paces. GetSpeedIndex and
    /// GetPaceValue scan it from the start and stop at the first value not below the speed, so they
    /// give meaningful results only if the values rise with the index.
    /// </summary>
    private float[] _speedArray = new float[6];
    private bool _hasInfiniteStamina = false;

    private int _speedIndex;
    private bool _jumpButtonActive = false;
    private bool _isBlocked = false;
    private float _stamina;
    private float _staminaAccelerationCost;
    private float _maxStamina;
    private int _jump;
    
    private bool _hasJumpPowerUpActive = false;
    private bool _hasStaminaPowerUpActive = false;
    private bool _hasBoosterPowerUpActive = false;
    private bool _hasSuperPowerUpActive = false;

    private bool _hasAutoJump = false;
    private bool _isInBoosterMode = false;
    private bool _lockMove = false; // blocks move action, so going to paddock action is blocked because it inherits from move action
    private bool _isExhausted = false;
    private bool _isVeryExhausted = false;
    private bool _isUTurning = false;

    /// <summary>
    /// Read by isJumping, which is true only in the JUMP state.
    /// </summary>
    private PlayerJumpStateEnum _playerJumpState;
    private bool _fakeHorseInThePaddock = false;
    private int _id;
    private string _federatedId = string.Empty;
    private Horse _currentHorse;
    private Horse _paddockHorse;
    private List<Horse> _horses = new List<Horse>();

    private Signal<Horse> _currentHorseChanged = new Signal<Horse>();
    public Signal<Horse> currentHorseChanged { get { return _currentHorseChanged; } }  
    private Signal<Horse> _paddockHorseChanged = new Signal<Horse>();
    public Signal<Horse> paddockHorseChanged { get { return _paddockHorseChanged; } }  
    public Avocadow.AI.Core.Msa.Environment environment { get { return _environment; } }
    public BodyModule bodyModule { get { return _bodyModule; } }
    public LocomotionModule locomotionModule { get { return _locomotionModule; } }
    public NavigationModule navigationModule { get { return _navigationModule; } }
    public AnimationModule animationModule { get { return _animationModule; } }
    public VisionModule visionModule { get { return _visionModule; } }
    public AuditionModule auditionModule { get { return _auditionModule; } }
    public IKModule ikModule { get { return _ikModule; } }

    /// <summary>
    /// Position, direction and rotation come straight from the locomotion actor. They throw until
    /// agent has been assigned, because the cached module is null before then.
    /// </summary>
    public Vector3 position { get { return _locomotionModule.Actor.position; } }
    public Vector3 direction { get { return _locomotionModule.Actor.direction; } }
    public Quaternion rotation { get { return _locomotionModule.Actor.gameObject.transform.rotation; } }
    
    public float currentSpeed   { get { return _locomotionModule.engine.speed; } }

    private Signal<PlayerAnimation> _playNonInPlace = new Signal<PlayerAnimation>();
    public Signal<PlayerAnimation> playNonInPlace { get { return _playNonInPlace; } }
    private Signal<PlayerAnimation> _stopNonInPlace = new Signal<PlayerAnimation>();
    public Signal<PlayerAnimation> stopNonInPlace { get { return _stopNonInPlace; } }

    private Signal<Agent> _agentChanged = new Signal<Agent>();
    public Signal<Agent> agentChanged { get { return _agentChanged; } }  
    private Signal<float> _playerLookAt = new Signal<float>();
    public Signal<float> playerLookAt { get { return _playerLookAt; } }  
    private Signal<int> _speedIndexChanged = new Signal<int>();
    public Signal<int> speedIndexChanged { get { return _speedIndexChanged; } }  
    private Signal<float> _speedManuallyChanged = new Signal<float>();
    public Signal<float> speedManuallyChanged { get { return _speedManuallyChanged; } }  
    private Signal<bool> _isBlockedChanged = new Signal<bool>();
    public Signal<bool> isBlockedChanged { get { return _isBlockedChanged; } }  
    private Signal<PlayerJumpStateEnum> _playerJumpStateChanged = new Signal<PlayerJumpStateEnum>();
    public Signal<PlayerJumpStateEnum> playerJumpStateChanged { get { return _playerJumpStateChanged; } }  
    private Signal<bool> _jumpButtonActiveChanged = new Signal<bool>();
    public Signal<bool> jumpButtonActiveChanged { get { return _jumpButtonActiveChanged; } }
    private Signal<bool> _lockMoveChanged = new Signal<bool>();
    public Signal<bool> lockMoveChanged { get { return _lockMoveChanged; } }

    private Signal<int> _jumpUpdated = new Signal<int>();
    public Signal<int> jumpUpdated { get { return _jumpUpdated; } }

    private Signal<bool> _jumpSucceeded = new Signal<bool>();
    public Signal<bool> jumpSucceeded { get { return _jumpSucceeded; } }

    private Signal<bool> _exhausted = new Signal<bool>();
    public Signal<bool> exhausted { get { return _exhausted; } }

    private Signal<bool> _veryExausted = new Signal<bool>();
    public Signal<bool> veryExhausted { get { return _veryExausted; } }

    private Signal<bool> _isUTurningChanged = new Signal<bool>();
    public Signal<bool> isUTurningChanged { get { return _isUTurningChanged; } }
    private Signal<bool> _hasInfiniteStaminaChanged = new Signal<bool>();

    private Signal<float> _staminaThresholdReached = new Signal<float>();
    public Signal<float> staminaThresholdReached { get { return _staminaThresholdReached; } }

    public bool fakeHorseInThePaddock { get { return _fakeHorseInThePaddock; } set { _fakeHorseInThePaddock = value; } } 
    public int id { get { return _id; } set { _id = value; } }
    public string federatedId { get { return _federatedId; } set { _federatedId = value; } }

    public List<Horse> horses { get { return _horses; } }
    /// <summary>
    /// Both horse setters raise their signal on every assignment, even when the same horse or null
    /// is assigned again.
    /// </summary>
    public Horse paddockHorse { get { return _paddockHorse; } set { _paddockHorse = value; _paddockHorseChanged.Execute(_paddockHorse); } }
    public Horse currentHorse { get { return _currentHorse; } set { _currentHorse = value; _currentHorseChanged.Execute(_currentHorse); } }
    public bool hasInfiniteStamina { get { return _hasInfiniteStamina; } set { _hasInfiniteStamina = value; _hasInfiniteStaminaChanged.Execute( value ); } }

     // DYNAMIC SPEED PROPERTIES

    public float targetSpeed
    {
      get { return _locomotionModule.engine.targetSpeed; }
      // Clamped to the engine's current maximum. With the beginner maximum of 11.6, assigning 15
      // stores 11.6 and assigning -3 stores 0.
      set { _locomotionModule.engine.targetSpeed = Mathf.Clamp( value, 0, _locomotionModule.engine.maxSpeed ); }
    }

    public float[] speedArray { get { return _speedArray; } set { _speedArray = value; } }

    // JUMP PROPERTIES

    public bool jumpButtonActive
    {
      get { return _jumpButtonActive; }
      set { _jumpButtonActive = value; _jumpButtonActiveChanged.Execute( value ); }
    }

    public int      speedIndex
    {
      get { return _speedIndex; }
      set { _speedIndex = value; _speedIndexChanged.Execute( _speedIndex ); }
    }

    public bool     isBlocked
    {
      get { return _isBlocked; }
      set { _isBlocked = value; _isBlockedChanged.Execute( value ); }
    }

    public float    stamina
    {
      get { return _stamina; }
      set { 
        float oldStamina = _stamina;
        _stamina = value;

        // Fires only when stamina crosses one of two lines. The first is reaching or leaving
        // exactly maxStamina (exact float equality). The second is dropping to or rising above the
        // low threshold of cost times 3. With max 40 and cost 2 the threshold is 6: going 7→5
        // fires with 5, 5→4 does not, and 39→40 fires.
        if ( ( oldStamina == maxStamina ) != ( value == maxStamina ) || ( oldStamina <= staminaAccelerationCost * STAMINA_TAP_TOLERENCE ) != ( value <= staminaAccelerationCost * STAMINA_TAP_TOLERENCE ))
          staminaThresholdReached.Execute( value );
      }
    }
    public float    staminaAccelerationCost
    {
      get { return _staminaAccelerationCost; }
      set { _staminaAccelerationCost = value; }
    }
    public float    maxStamina
    {
      get { return _maxStamina; }
      set { _maxStamina = value; }
    }

    public int      jump
    {
      get { return _jump; }
      set { _jump = value; _jumpUpdated.Execute( value ); }
    }
    public bool     canMove
    {
      // False while a LookAt turn is still running, because lockLookAt stays set until
      // CompleteLookAtHandler clears it, and also false while moves are locked.
      get { return !lockLookAt && !lockMove; }
    }
    public bool     canBrake
    {
      // Braking needs the horse not already braking, not in the JUMP state, and moving faster than
      // the idle ceiling of 0.1.
      get { return !isBraking
          && !isJumping
          && currentSpeed > PACES[PaceNames.IDLE].speedMax;
      }
    }
    public bool     isBraking
    {
      // Reports false rather than throwing when no animation module has been cached yet.
      get { return _animationModule != null ? _animationModule.IsLocked( ANIMATION_PARAMETERS[AnimationTriggerEnum.BRAKE] ) : false; }
    }

    public bool hasAutoJump { get { return _hasAutoJump; } set { _hasAutoJump = value; } }
    public bool hasJumpPowerUpActive { get { return _hasJumpPowerUpActive; } set { _hasJumpPowerUpActive = value; } }
    public bool hasStaminaPowerUpActive { get { return _hasStaminaPowerUpActive; } set { _hasStaminaPowerUpActive = value; } }
    public bool hasBoosterPowerUpActive { get { return _hasBoosterPowerUpActive; } set { _hasBoosterPowerUpActive = value; } }
    public bool hasSuperPowerUpActive { get { return _hasSuperPowerUpActive; } set { _hasSuperPowerUpActive = value; } }

    public bool     isInBoosterMode { get { return _isInBoosterMode; } set { _isInBoosterMode = value; } }
    public bool     isJumping
    {
      get { return _playerJumpState == PlayerJumpStateEnum.JUMP; }
    }

    public bool     isExhausted { get { return _isExhausted; } set { _isExhausted = value; _exhausted.Execute( value ); } }
    public bool     isVeryExhausted { get { return _isVeryExhausted; } set { _isVeryExhausted = value; _veryExausted.Execute( value ); } }
    public bool     isUTurning { get { return _isUTurning; } set { _isUTurning = value; _isUTurningChanged.Execute( value ); } }
    public PlayerJumpStateEnum playerJumpState      { get { return _playerJumpState;      }
                                                      set 
                                                      { 
                                                        // The signal fires only on a real change, so
                                                        // assigning the current state again notifies nobody.
                                                        if ( _playerJumpState != value ) 
                                                        { 
                                                          _playerJumpState = value; 
                                                          _playerJumpStateChanged.Execute( _playerJumpState );
                                                        } 
                                                        _playerJumpState = value;
                                                      } 
                                                    }
    public bool     canJump { get; set; } // set in between the start and the end line, set to false on jump action
    public float    currentAngle { get; set; }
    public float    targetAngle { get; set; }
    public bool     lockLookAt { get; set; }
    public bool     lockMove { get { return _lockMove; } set { _lockMove = value; _lockMoveChanged.Execute( value ); } }


    public Agent agent
    {
      get { return _agent; }
      set {
        // The modules are cached before agentChanged fires, so listeners can read them
        // immediately. Initialize runs last and resets locks and speed. The environment is fetched
        // with an as cast, so it becomes null if the agent's environment is of another type.
        _agent                = value;

        _bodyModule           = _agent.GetModule<BodyModule>();
        _locomotionModule     = _agent.GetModule<LocomotionModule>();
        _navigationModule     = _agent.GetModule<NavigationModule>();
        _animationModule      = _agent.GetModule<AnimationModule>();
        _visionModule         = _agent.GetModule<VisionModule>();
        _auditionModule       = _agent.GetModule<AuditionModule>();
        _ikModule             = _agent.GetModule<IKModule>();

        _environment          = _agent.environment as Avocadow.AI.Core.Msa.Environment;

        _agentChanged.Execute( _agent );

        Initialize();
      }
    }

    public PlayerPace pace
    {
      set
      {
        // Writes the engine's target speed directly from the pace, without the clamp that the
        // targetSpeed property applies.
        locomotionModule.engine.targetSpeed = value.speed;
      }
    }

    private void Initialize()
    {
      // Resets both locks (raising lockMoveChanged), caps speed at the beginner maximum, stops the
      // horse and marks the model INITIALIZED. This runs again every time a new agent is assigned.
      lockLookAt = false;
      lockMove = false;

      _locomotionModule.engine.maxSpeed       = MAX_SPEED_BEGINNER;
      _locomotionModule.engine.targetSpeed    = 0f;

      state = ModelState.INITIALIZED;
    }
    
    /// <summary>
    /// Starts a turn toward a point. It locks look-at, which makes canMove false, and speeds up
    /// turning by 2. It then reports the unsigned angle in degrees (0 to 180) between the current
    /// heading and the target. The completion handler is bound after LookAt is called on the
    /// module. Each call adds 2 to the angular speed and each completion removes 2, so the two must
    /// stay paired.
    /// </summary>
    public void LookAt( Vector3 position )
    {
      lockLookAt = true;

      locomotionModule.engine.angularSpeed += 2f;
      
      float angleDelta = Vector3.Angle( position - this.position, direction );

      _playerLookAt.Execute( angleDelta );

      locomotionModule.LookAt( position );

      agent.actor.completeLookAt.Bind( CompleteLookAtHandler );
    }

    /// <summary>
    /// Called when the actor finishes the turn. It undoes the lock and the extra angular speed from
    /// LookAt, then unbinds itself so a later turn does not trigger it twice.
    /// </summary>
    public void CompleteLookAtHandler( IActor actor )
    {
      lockLookAt = false;

      locomotionModule.engine.angularSpeed -= 2f;

      agent.actor.completeLookAt.Unbind( CompleteLookAtHandler );
    }

    /// <summary>
    /// The speed index is set first so speedIndexChanged fires, then the target becomes the trot
    /// slot of speedArray, clamped by the targetSpeed setter. Setting stamina to 0 goes through the
    /// stamina setter and can raise staminaThresholdReached. Both exhaustion flags are raised
    /// together.
    /// </summary>
    public void Exhaust()
    {
      speedIndex = PACES[ PaceNames.TROT ].index;
      targetSpeed = speedArray[speedIndex];
      locomotionModule.engine.deccelerationFactor = VERY_EXHAUSTED_DECCELERATION_SPEED;
      stamina = 0;
      isExhausted = true;
      isVeryExhausted = true;
    }

    /// <summary>
    /// Returns the first slot whose speed is at least the given value, or the last slot when the
    /// speed is above all of them. With slots {0,2,4,8,12,16}, a speed of 5 gives 3 and a speed of
    /// 30 gives 5.
    /// </summary>
    public int GetSpeedIndex( float speed )
    {
      int speedIndex = speedArray.Length - 1;

      for ( int i = 0; i < speedArray.Length; i++ )
      {
        if ( speed <= speedArray[i] )
        {
          speedIndex = i;
          break;
        } 
      }

      return speedIndex;
    }

    /// <summary>
    /// Turns engine speed into a fractional slot position by interpolating between neighbouring
    /// slots. Speeds below 0.1 give 0, and speeds above the last slot give the last index. With
    /// slots {0,2,4,8,12,16} and speed 6, the loop stops at i=3 and returns 2 + (6-4)/(8-4) = 2.5.
    /// </summary>
    public float GetPaceValue()
    {
      float speed = locomotionModule.engine.speed;

      for( int i = 0; i < speedArray.Length; i++ ) {
        if ( speed < 0.1f ) return 0f;
        if ( speed <= speedArray[i] ) {
          return ( i - 1 + ( speed - speedArray[i -1 ] ) / ( speedArray[i] - speedArray[i-1] ) );
        }
      }

      return speedArray.Length - 1;
    }

    /// <summary>
    /// Interpolates another per-pace array at a fractional pace, the reverse of GetPaceValue. With
    /// array {10,20,30,40}, a pace of 1.25 gives 20 + (30-20)×0.25 = 22.5. Any pace of 3 or more
    /// returns the last entry, 40.
    /// </summary>
    public float GetComputedValueFromPace( float paceValue, float[] array )
    {
      if ( paceValue >= array.Length - 1 ) return array[array.Length-1];

      float lowFloor = Mathf.Floor( paceValue );

      return array[ (int) lowFloor ] + ( array[ (int) lowFloor + 1 ] - array[ (int) lowFloor ]) * ( paceValue - lowFloor );
    }

    /// <summary>
    /// Runs the base cleanup, then disposes the paddock horse, current horse and jump-state
    /// signals.
    /// </summary>
    public override void Destroy()
    {
      base.Destroy();

      _paddockHorseChanged.Dispose();
      _currentHorseChanged.Dispose();
      _playerJumpStateChanged.Dispose();
    }

    /// <summary>
    /// Runs the base reset, then disposes the same three signals as Destroy.
    /// </summary>
    public override void Reset()
    {
      base.Reset();

      _paddockHorseChanged.Dispose();
      _currentHorseChanged.Dispose();
      _playerJumpStateChanged.Dispose();
    }
  }
}
