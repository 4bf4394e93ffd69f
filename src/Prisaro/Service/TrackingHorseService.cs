/*
 * Turns player and horse activity into skill-point, confidence and metric events sent through the
 * Dispatcher, working on the horse that HorsesModel marks as current. Start wires model signals
 * and dispatcher callbacks. Horse bindings wait until HorsesModel is READY, while configuration
 * parsing, both timers and the player bindings wait until PlayerModel is INITIALIZED, so the order
 * in which those models become ready decides what is live. Jumps and each loop of the move timer
 * grant configured skill points, and grooming and wheedling feed per-horse counters kept in game
 * preferences. Seconds spent IN_GAME build up in _confidenceTimeProgression until SyncConfidence
 * flushes them, and stat gains, stamps, trainings and distance are reported as metrics, with
 * MODIFY_IF_GREATER used for record-style values.
 */
using Avocadow.AI.Core.Msa;
using Avocadow.Core.Log;
using Avocadow.Type;
using Assets.Source.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Type;
using Ownion.Event;
using Ownion.Model;
using Ownion.Service;
using System.Collections.Generic;
using UnityEngine;
using Prisaro.Type.Enum;

namespace Prisaro.Service
{
//Track horse stat and personality related functions.
//Listens to events and compute resulting stat
//Skills are update on the dispatcher level (Event.HorseEvent.UPDATE_SKILL), not on the Horse model.

public class TrackingHorseService : AbstractService
{
    private MapModel _mapModel;

    private HorsesModel _horsesModel;
    private PlayerModel _playerModel;
    private GroomingModel _groomingModel;
    private ApplicationModel _applicationModel;
    private LoadAssetService _loadAssetService;
    private PassiveTrainingModel _passiveTrainingModel;
    private TrainersModel _trainersModel;
    private PlayerMetricModel _playerMetricModel;

    private Vector3 _lastPosition = Vector3.zero; // Deprecated ; this horse tracking should be uncharted in 6.0, because riders can move on their own now.
    private Timer _moveTimer; // Periodically update the ranDistance of the horse rode, deprecated but still in 6.0 because idk if it would break things if we uncharter it
    private Timer _horseSyncTimer; // Sync horse model in memory and player preferences
    private Horse _currentHorse; // Current function only concern the current horse on the ranch in 5.0. The original intent was for multiple horse selection, and different horse tracking in the background.
    /// <summary>
    /// Time.time when the current IN_GAME stretch began; 0 means no stretch is open, which Paused,
    /// Resumed and ApplicationStateChangedHandler all test before adding time.
    /// </summary>
    private float _gameStateTime = 0;
    /// <summary>
    /// Per-horse counters toward the next confidence step, loaded from and saved to game
    /// preferences under a key suffixed with the horse id, so each horse keeps its own progress.
    /// </summary>
    private int _wheedleCount = 0;
    private int _groomCount = 0;
    private ApplicationState _applicationState = ApplicationState.IN_GAME;
    /// <summary>
    /// Whole seconds of IN_GAME time not yet dispatched; the fractional part of each stretch is
    /// dropped when it is added.
    /// </summary>
    private int _confidenceTimeProgression = 0;

    /// <summary>
    /// Skill-point rewards and the running duration, read from game settings by ParseConfiguration;
    /// being static, every instance shares them and they stay 0 until PlayerModel is INITIALIZED.
    /// </summary>
    private static int FIELD_SKILLPOINTS_PER_JUMP_FOR_SPEED;
    private static int FIELD_SKILLPOINTS_PER_JUMP_FOR_JUMP;
    private static int FIELD_SKILLPOINTS_PER_JUMP_FOR_STAMINA;
    private static int FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_SPEED;
    private static int FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_JUMP;
    private static int FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_STAMINA;
    private static int FIELD_SKILLPOINTS_RUNNING_DURATION;

    // Seconds before MoveTimerTickedHandler step
    private static float MOVE_TIMER_TICK_DURATION = 5f;

    public override void Start ()
    {
        _mapModel = GetModel<MapModel>();
        _horsesModel = GetModel<HorsesModel>();
        _playerModel = GetModel<PlayerModel>();
        _groomingModel = GetModel<GroomingModel>();
        _applicationModel = GetModel<ApplicationModel>();
        _loadAssetService = GetService<LoadAssetService>();
        _passiveTrainingModel = GetModel<PassiveTrainingModel>();
        _trainersModel = GetModel<TrainersModel>();
        _playerMetricModel = GetModel<PlayerMetricModel>();

        ChangeUpdateMode(ServiceUpdateMode.EVERY_TICK);

        // Each model is handled at once if it is already in the wanted state, otherwise its
        // stateChanged signal is bound so the same handler runs when that state is reached.
        if(_horsesModel != null)
        {
            if(_horsesModel.state != ModelState.READY)
            {
                _horsesModel.stateChanged.Bind(HorsesModelStateChanged);
            }
            else
            {
                HorsesModelStateChanged(ModelState.READY);
            }
        }

        if(_playerModel != null)
        {
            if(_playerModel.state != ModelState.INITIALIZED)
            {
                _playerModel.stateChanged.Bind(PlayerModelStateChanged);
            }
            else
            {
                PlayerModelStateChanged(ModelState.INITIALIZED);
            }
        }

        if(_groomingModel != null)
        {
            _groomingModel.horseFullyCleaned.Bind(HorseFullyCleanedHandler);
        }

        _applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
        _horsesModel.newHorseObtained.Bind(NewHorseObtainedHandler);
        Dispatcher.BindCallback(HorseEvent.UPGRADE_TIER, UpgradeTierHandler);

        if(_passiveTrainingModel != null)
        {
            _passiveTrainingModel.trainingEnded.Bind(TrainingEndedHandler);
        }

        // Seeds _applicationState and, when already IN_GAME, _gameStateTime, since no state-change
        // signal fires for the state the application is already in.
        ApplicationStateChangedHandler(_applicationModel.applicationState);
    }

    public override void Update ()
    {
    }

    /// <summary>
    /// Must run before the move timer is built, because that timer's duration comes from
    /// FIELD_SKILLPOINTS_RUNNING_DURATION.
    /// </summary>
    private void ParseConfiguration()
    {
        FIELD_SKILLPOINTS_PER_JUMP_FOR_SPEED = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKILLPOINTS_PER_JUMP_FOR_SPEED, _loadAssetService);
        FIELD_SKILLPOINTS_PER_JUMP_FOR_JUMP = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKILLPOINTS_PER_JUMP_FOR_JUMP, _loadAssetService);
        FIELD_SKILLPOINTS_PER_JUMP_FOR_STAMINA = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKILLPOINTS_PER_JUMP_FOR_STAMINA, _loadAssetService);
        FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_SPEED = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_SPEED, _loadAssetService);
        FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_JUMP = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_JUMP, _loadAssetService);
        FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_STAMINA = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_STAMINA, _loadAssetService);
        FIELD_SKILLPOINTS_RUNNING_DURATION = GameSettingsParser.GetInt(GameSettingsParser.FIELD_SKILLPOINTS_RUNNING_DURATION, _loadAssetService);
    }

    private void HorsesModelStateChanged(ModelState state)
    {
        if(state == ModelState.READY)
        {
            BindHorsesCallback();
            // Called directly so the horse already current at READY gets its stamp binding and
            // saved counters without waiting for a change signal.
            CurrentHorseChangedHandler(_horsesModel.GetCurrentHorse());

            // Horses obtained later are bound in NewHorseObtainedHandler instead.
            foreach(KeyValuePair<uint, Horse> horsePair in _horsesModel.horses)
            {
                horsePair.Value.statEarned.Bind(StatEarnedHandler);
            }
        }
    }

    private void PlayerModelStateChanged(ModelState state)
    {
        if(state == ModelState.INITIALIZED)
        {
            ParseConfiguration();

            // Move timer, ticks every MOVE_TIMER_TICK_DURATION seconds
            _moveTimer = new Timer((float)FIELD_SKILLPOINTS_RUNNING_DURATION, MOVE_TIMER_TICK_DURATION, true, _playerModel.environment);
            _moveTimer.looped.Bind(MoveTimerLoopedHandler);
            _moveTimer.ticked.Bind(MoveTimerTickedHandler);
            _moveTimer.Start();

            // Flushes dirty horses through SyncHorseTimerTickedHandler at the configured sync
            // interval.
            _horseSyncTimer = new Timer((float) GameSettingsParser.GetInt(GameSettingsParser.FIELD_HORSE_SKILL_SYNC, _loadAssetService), true, _playerModel.environment);
            _horseSyncTimer.ticked.Bind(SyncHorseTimerTickedHandler);
            _horseSyncTimer.Start();

            // Bound last, since the jump and pace handlers rely on the parsed values and the move
            // timer created above.
            BindPlayerCallback();
        }
    }

    private void BindHorsesCallback()
    {
        _horsesModel.currentHorseChanged.Bind(CurrentHorseChangedHandler);
        Dispatcher.BindCallback(HorseEvent.ADD_STAMP, AddStampHandler);
    }

    private void BindPlayerCallback()
    {
        _playerModel.jumpSucceeded.Bind(JumpSucceededHandler);
        _playerModel.locomotionModule.paceIdChanged.Bind(PaceIdChangedHandler);
        Dispatcher.BindCallback(PlayerEvent.END_WHEEDLE, WheedleEndedHandler);
    }

    /// <summary>
    /// Every skill and confidence path checks this: with no horse or a disguised one nothing is
    /// earned, though some metrics are still sent.
    /// </summary>
    private bool CanTrackCurrentHorse()
    {
        return _currentHorse != null && !_currentHorse.isDisguised;
    }

    public override void Paused()
    {
        // Closes the open IN_GAME stretch, flushes confidence time and forces a horse sync before
        // pausing. Example: a stretch begun at Time.time 100.0 and paused at 165.7 adds 65 seconds
        // and sets _gameStateTime back to 0.
        if(CanTrackCurrentHorse() && _gameStateTime != 0)
        {
            if(_applicationState == ApplicationState.IN_GAME)
            {
                _confidenceTimeProgression += (int) (Time.time - _gameStateTime);
                _gameStateTime = 0;
            }
            
            SyncConfidence();
            SyncHorseTimerTickedHandler(_horseSyncTimer);
        }
        
        base.Paused();
    }

    public override void Resumed()
    {
        // Reopens a stretch only if one is not open; testing for 0 avoids restarting a stretch
        // that was never closed.
        if(_applicationState == ApplicationState.IN_GAME && _gameStateTime == 0)
        {
            _gameStateTime = Time.time;
        }

        base.Resumed();
    }

    private void JumpSucceededHandler(bool a)
    {
        if(CanTrackCurrentHorse())
        {
            // Skillpoint earn for the player jumping with the horse. We don't track jumps with the horse outside of this.
            Dispatcher.Dispatch(new HorseEvent(HorseEvent.UPDATE_SKILL, _currentHorse,
                FIELD_SKILLPOINTS_PER_JUMP_FOR_SPEED,
                FIELD_SKILLPOINTS_PER_JUMP_FOR_JUMP,
                FIELD_SKILLPOINTS_PER_JUMP_FOR_STAMINA,
                false));

            // Asks listeners to refresh the displayed stats after the skill update.
            Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
        }

        // The JUMPS metric counts every successful jump, even without a trackable horse.
        Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, Type.Enum.MetricEnum.JUMPS));
    }

    private void CurrentHorseChangedHandler(Horse horse)
    {
        // Flushes progression before _currentHorse is replaced, so it is sent while the previous
        // horse is still current; _lastPosition stays zero until SavePlayerPosition has run once.
        if(CanTrackCurrentHorse() && _lastPosition != Vector3.zero)
        {
            // This only store confidence progression for the current horse if applicationState is IN_GAME and eventual confidence progression from the past player's horse won't be attributed.
            SyncConfidence();
            _confidenceTimeProgression = 0;
        }

        // Clean up binding if currentHorse exists
        if(_currentHorse != null && _currentHorse.stampMaskChanged.HasCallback(HorseStampMaskChanged))
        {
            // Unbinding the outgoing horse keeps its later stamp changes from reaching this
            // handler alongside the new horse's.
            _currentHorse.stampMaskChanged.Unbind(HorseStampMaskChanged);
        }

        // New horse binding
        horse.stampMaskChanged.Bind(HorseStampMaskChanged);

        // Loads this horse's saved grooming and wheedling progress, defaulting to 0 for a horse
        // with none stored.
        _groomCount = MSDKGamePreferences.GetInt(MSDKGamePreferences.GROOM_COUNT_KEY + horse.id, 0);
        _wheedleCount = MSDKGamePreferences.GetInt(MSDKGamePreferences.WHEEDLE_COUNT_KEY + horse.id, 0);

        // Bind to the current horse
        _currentHorse = horse;

        // Update player position tracking
        SavePlayerPosition(true);
    }

    /// <summary>
    /// Keeping euclidian distance from player's last position.
    /// Useful for calculating the distance run with the horse for instance
    /// </summary>
    /// <param name="reset">Reset move timer</param>
    private void SavePlayerPosition(bool reset)
    {
        if( _playerModel != null)
        {
            _lastPosition = _playerModel.position;
        }

        // Only a horse change resets the timer; tick calls pass false so the running loop keeps
        // its progress. The timer is null until PlayerModel is INITIALIZED.
        if(_moveTimer != null && reset)
        {
            _moveTimer.Reset(true);
        }
    }

    /// <summary>
    /// Used to track the player's riding when walking.
    /// He rides a horse when walking when he has the horse selected and locomotion type is Basic.
    /// </summary>
    private void PaceIdChangedHandler(Pace pace)
    {
        // Pace id 0 pauses the move timer so walking earns neither distance nor running skill
        // points; another pace resumes a stopped timer.
        if(pace.paceId == 0 && _moveTimer.isRunning){   //Player is walking and the timer is running. We pause the timer
            _moveTimer.Pause();
        }else if(!_moveTimer.isRunning) // Timer wasn't running. Resume the timer.
        {
            _moveTimer.Resume();
        }
    }

    private void MoveTimerLoopedHandler(Timer t)
    {
        if(CanTrackCurrentHorse())
        {
            // Grants the running rewards once per completed loop of the move timer.
            Dispatcher.Dispatch(new HorseEvent(HorseEvent.UPDATE_SKILL, _currentHorse,
                FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_SPEED,
                FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_JUMP,
                FIELD_SKILLPOINTS_PER_RUNNING_DURATION_FOR_STAMINA,
                false));

            Dispatcher.Dispatch(new MVCEvent<bool>(PlayerEvent.UPDATE_STATS, true));
        }
        // The player's location is saved on each loop, except on competition maps.
        if(!_mapModel.IsCurrentMapACompetition())
        {
            Dispatcher.Dispatch(new LocationEvent(LocationEvent.SAVE_PLAYER_LOCATION, _playerModel.position, _playerModel.rotation, _mapModel.sceneId));
        }
    }

    private void SyncHorseTimerTickedHandler(Timer t)
    {
        // WARNING : Should we sync every horses after the player deem his current horse disguised ? 
        foreach(Horse horseEntry in _horsesModel.horses.Values)
        {
            // For each dirty horse, sends zero skill deltas with the flag set, then clears dirty
            // so later ticks skip it until it changes again; nothing is sent while the current
            // horse is untrackable.
            if(horseEntry.dirty && CanTrackCurrentHorse())
            {
                Dispatcher.Dispatch(new HorseEvent(HorseEvent.UPDATE_SKILL, horseEntry, 0, 0, 0, true));
                horseEntry.dirty = false;
            }
        }
    }

    private void MoveTimerTickedHandler(Timer t)
    {
        // This track ranDistance of the horse (no multi-horse selection so no foreach on horses like in 3.0), leftover from 3.0 feature horse tracking in the background
        if(_currentHorse != null)
        {

            // Example: ranDistance 0.98 floors to 0; with engine speed 8 a tick adds 8 / 1000 * 5
            // = 0.04, giving 1.02, which floors to 1, so one KM metric is sent.
            int previousKilometers = Mathf.FloorToInt(_currentHorse.ranDistance);

            _currentHorse.ranDistance += _playerModel.locomotionModule.engine.speed / 1000f * MOVE_TIMER_TICK_DURATION;

            // Log if 1km was added to the distance
            if(previousKilometers < Mathf.FloorToInt(_currentHorse.ranDistance))
            {
                Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, Type.Enum.MetricEnum.KM));
            }

            // Stores the position without resetting the timer.
            SavePlayerPosition(false);
        }
    }

    private void HorseFullyCleanedHandler(bool a)
    {
        // Counted for every full clean, even when no horse is trackable.
        Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, Type.Enum.MetricEnum.GROOM_OWNED_HORSES));

        // Confidence consideration
        if(CanTrackCurrentHorse())
        {
            _groomCount++;
            // With a threshold of 3, the third clean dispatches UPDATE_CONFIDENCE and 0 is saved,
            // so progress starts over.
            if(_groomCount >= Horse.CONFIDENCE_GROOM_THRESHOLD)
            {
                _groomCount = 0;
                Dispatcher.Dispatch(new MVCEvent<bool>(HorseEvent.UPDATE_CONFIDENCE, true));
            }
            
            // Saved on every clean so progress persists across sessions.
            MSDKGamePreferences.SetInt(MSDKGamePreferences.GROOM_COUNT_KEY + _currentHorse.id, _groomCount);
        }
    }

    private void AddStampHandler(IEvent evt)
    {
        if(CanTrackCurrentHorse())
        {
            Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, 1, Type.Enum.MetricEnum.PERSONALITY_STAMPS));
        }
    }

    // This method sort of mess with the model domain
    private void SyncConfidence()
    {
        // Nothing is sent until at least one whole second has built up; the event carries only the
        // seconds, not a horse.
        if(_confidenceTimeProgression != 0)
        {
            Dispatcher.Dispatch(new HorseEvent(HorseEvent.UPDATE_CONFIDENCE_TIME_PROGRESSION, _confidenceTimeProgression));
            _confidenceTimeProgression = 0;
        }
    }

    private void WheedleEndedHandler(IEvent a)
    {
        if(CanTrackCurrentHorse())
        {
            _wheedleCount++;
            // Same scheme as grooming, with its own threshold and preference key.
            if(_wheedleCount >= Horse.CONFIDENCE_WHEEDLE_THRESHOLD)
            {
                _wheedleCount = 0;
                Dispatcher.Dispatch(new MVCEvent<bool>(HorseEvent.UPDATE_CONFIDENCE, true));
            }
            
            MSDKGamePreferences.SetInt(MSDKGamePreferences.WHEEDLE_COUNT_KEY + _currentHorse.id, _wheedleCount);
        }
    }

    private void NewHorseObtainedHandler(Horse horse)
    {
        // Needed because HorsesModelStateChanged bound only the horses present at READY.
        horse.statEarned.Bind(StatEarnedHandler);
    }

    private void TrainingEndedHandler(int id)
    {
        Trainer trainer = _trainersModel.GetTrainerByIndex(id);
        // The trainer index leads to its training, whose skill points give the duration added to
        // the total seconds.
        HorseTraining training = _trainersModel.trainings[(uint) trainer.trainingId];

        int duration = PassiveTrainingModel.trainingDuration(training.skillpoints, _loadAssetService);
        Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, duration, Type.Enum.MetricEnum.PASSIVE_TRAINING_DURATION_SECONDS));

        // Integer division turns the accumulated seconds into whole hours, so 9000 seconds gives
        // 2, which is stored only if greater than the current value.
        int passiveTrainingDuration = _playerMetricModel.metrics[Type.Enum.MetricEnum.PASSIVE_TRAINING_DURATION_SECONDS] / (60 * 60);
        Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, passiveTrainingDuration, Type.Enum.MetricEnum.PASSIVE_TRAINING_DURATION));
    }
    
    private void StatEarnedHandler(StatEarned statEarned) 
    { 
        // Each stat gain adds its delta to STATS_WON; for jump, speed or stamina the new value
        // also raises the matching best-stat record.
        Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.ADD, statEarned.delta, Type.Enum.MetricEnum.STATS_WON)); 
        if (statEarned.horseStatEnum == Type.Enum.HorseStatEnum.JUMP)
        {
            Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, statEarned.newStat, Type.Enum.MetricEnum.JUMP_STAT)); 
        }
        else if (statEarned.horseStatEnum == Type.Enum.HorseStatEnum.SPEED)
        {
            Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, statEarned.newStat, Type.Enum.MetricEnum.SPEED_STAT));
        }
        else if (statEarned.horseStatEnum == Type.Enum.HorseStatEnum.STAMINA)
        {
            Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, statEarned.newStat, Type.Enum.MetricEnum.STAMINA_STAT));
        }  
    }

    private void HorseStampMaskChanged(int a)
    {
        // Ignores the argument and recomputes across all owned horses.
        List<Horse> horses = _horsesModel.GetHorses();
        int orValue = 0;
        for(int i=0; i<horses.Count; i++)
        {
            // OR-ing gives the set of stamp bits held by any horse, so a stamp owned by several
            // horses counts once.
            orValue = orValue | horses[i].stampMask;
        }

        int count = 0;
        // Clearing the lowest set bit on each pass counts the set bits: masks 0101 and 0110
        // combine to 0111, giving 3.
        while (orValue != 0) {
            orValue = orValue & (orValue - 1);
            count++;
        }

        Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, count, Type.Enum.MetricEnum.PERSONALITY_STAMPS_UNIQUE));
    }

    private void UpgradeTierHandler(IEvent a)
    {
        // Uses the paddock horse rather than _currentHorse; the stamp slot count follows from its
        // tier.
        Horse horse = _horsesModel.GetCurrentPaddockHorse();
        int maxPersonalityStamp = Horse.GetMaxPersonalityStampFromTier(horse.tier);
        Dispatcher.Dispatch(new UpdateMetricEvent(UpdateMetricEvent.MODIFY_IF_GREATER, maxPersonalityStamp, Type.Enum.MetricEnum.PERSONALITY_STAMPS_SLOTS));
    }

    private void ApplicationStateChangedHandler(ApplicationState state)
    {
        // Entering IN_GAME opens a new stretch; leaving it adds the elapsed whole seconds only if
        // the previous state was IN_GAME and a stretch was open.
        if(state == ApplicationState.IN_GAME)
        {
            _gameStateTime = Time.time;
        }
        else if(CanTrackCurrentHorse() && _applicationState == ApplicationState.IN_GAME && _gameStateTime != 0)
        {
            // This won't precisely match how much time was spent actually interacting wiht the game when there was game pause and such
            _confidenceTimeProgression += (int)(Time.time - _gameStateTime);
        }

        // Stored after the checks above, which compare against the previous state.
        _applicationState = state;
    }

    public override void Stop()
    {
        
    }

    public override void Destroy()
    {
        // Stops the move timer and unbinds the pace and stat handlers; the other bindings made in
        // Start are left in place.
        if(_moveTimer != null)
        {
            _moveTimer.Stop();
        }

        // Each unbind is guarded by HasCallback and null checks so Destroy also works when setup
        // never completed.
        if(_playerModel!= null && _playerModel.locomotionModule != null &&
            _playerModel.locomotionModule.paceIdChanged.HasCallback(PaceIdChangedHandler))
        {
            _playerModel.locomotionModule.paceIdChanged.Unbind(PaceIdChangedHandler);
        }

        // HorsesModel maybe destroyed or have its state foobared
        if(_horsesModel != null && _horsesModel.state == ModelState.READY)
        {
            // Horses are walked only when the model is READY.
            foreach(KeyValuePair<uint, Horse> horsePair in _horsesModel.horses)
            {
                if(horsePair.Value.statEarned.HasCallback(StatEarnedHandler))
                {
                    horsePair.Value.statEarned.Unbind(StatEarnedHandler);
                }
            }
        }
    }
}
}
