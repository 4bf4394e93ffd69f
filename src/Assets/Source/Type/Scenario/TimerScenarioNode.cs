/*
 * Runs a countdown or count-up timer for a quest step, backed by either the Avocadow or the Ownion
 * timer type as chosen by timerType. Execute creates the timer on the first run, or reuses and
 * disposes the existing one on later runs. It registers the timer in a Provider under this node's
 * id, binds the tick and stop handlers, starts it, and publishes the id and the current display
 * value through assignIntValue. Each tick republishes the value, and a stop fires output 0. Clean
 * can record the elapsed time as the quest score before unregistering and disposing the timer.
 */
using Avocadow;
using Avocadow.AI.Core.Msa;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using Ownion;
using Ownion.Type;
using Ownion.Logic.Type;
using QuestTool.Scenario;
using QuestTool.Type;
using Prisaro.Event;
using Assets.Source.Service;
using Prisaro.Model;
using Timer = Avocadow.AI.Core.Msa.Timer;

/**
 * @namespace Assets.Source.Type.Scenario 
 **/
namespace Assets.Source.Type.Scenario
{
    public class TimerScenarioNode : ScenarioNode
    {
        /// <summary>
        /// A counter shared by all instances, so each node gets its own id at construction,
        /// starting from 0.
        /// </summary>
        private static int _ids = 0;
        public float time
        {
            get;
            set;
        }

        public bool isScore
        {
            get;
            set;
        }

        /// <summary>
        /// When true, the displayed value is the elapsed total time; otherwise it is the remaining
        /// count.
        /// </summary>
        public bool increamental
        {
            get;
            set;
        }

        private TimerTypeEnum _timerType;
        public TimerTypeEnum timerType
        {
            get { return _timerType; }
            set { _timerType = value; }
        }

        private PlayerModel _playerModel;
        private Timer _timer;
        private Ownion.Type.Timer _ownionTimer;
        /// <summary>
        /// This id is both the Provider registration key and the value published on int slot 2.
        /// </summary>
        private int _id = _ids++;
        private int _nodeId;

        public TimerScenarioNode()
        {
            isScore = false;
            time = 0;
            _scenarioType = ScenarioType.TIMER;
            timerType = TimerTypeEnum.AVOCADOW;
            increamental = false;
        }
        
        public static Nodable Create()
        {
            TimerScenarioNode instance = new TimerScenarioNode();
            Nodable node = new Nodable();
            node.decorated = instance;
            instance.type = 10;
            return node;
        }

        public override void SetFloat( int entryId, float value )
        {
            if( entryId == 1 )
            {
                time = value;
            }
        }

        public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
        {
            // Whether a timer exists is checked on the field that belongs to the selected backend.
            bool performCreation = _timer == null;
            if( timerType == TimerTypeEnum.OWNION )
            {
                performCreation = _ownionTimer == null;
            }

            _playerModel = service.GetModel<PlayerModel>();
            _nodeId = nodeId;
	        if( performCreation == true )
            {
                if( timerType == TimerTypeEnum.AVOCADOW )
                {
                    // Created with the configured time, which SetFloat fills from entry 1.
                    _timer = new Timer( time, 1.0f, false, _playerModel.environment );
                    Provider<Timer>.instance.Register( _id, _timer );
                }
                else
                {
                    _ownionTimer = new Ownion.Type.Timer( time, 1.0f, false );
                    Provider<Ownion.Type.Timer>.instance.Register( _id, _ownionTimer );
                }
            }
            else
            {
                // On a repeat execution the existing timer object is kept: it is disposed here and
                // then rebound and started below.
                if( timerType == TimerTypeEnum.AVOCADOW )
                {
                    _timer.Dispose();
                }
                else
                {
                    _ownionTimer.Dispose();
                }
            }
            if( timerType == TimerTypeEnum.AVOCADOW )
            {
                _timer.ticked.Bind( TimerTickedHandler );
                _timer.stopped.Bind( TimerStoppedHandler );
                _timer.Start();
            }
            else
            {
                _ownionTimer.ticked.Bind( OwnionTimerTickedHandler );
                _ownionTimer.stopped.Bind( OwnionTimerStoppedHandler );
                _ownionTimer.Start();
            }
            // Publishes the Provider id on slot 2 so other parts can look up this timer.
            assignIntValue.Execute( new Avocadow.Type.Tuple<int, int, int>( 2, _nodeId, _id ) );

            if( timerType == TimerTypeEnum.AVOCADOW )
            {
                // Slot 1 carries the display value, truncated to int; for example, with time 30
                // and numTick 12 a countdown shows 18.
                assignIntValue.Execute( new Avocadow.Type.Tuple<int, int, int>( 1, _nodeId, (int)(increamental == true ? _timer.totalTime : _timer.time - _timer.numTick) ) );
            }
            else
            {
                assignIntValue.Execute( new Avocadow.Type.Tuple<int, int, int>( 1, _nodeId, (int)(increamental == true ? _ownionTimer.totalTime : _ownionTimer.time - _ownionTimer.numTick) ) );
            }
        }

        private void TimerTickedHandler( Timer timer )
        {
            assignIntValue.Execute( new Avocadow.Type.Tuple<int, int, int>( 1, _nodeId, (int)(increamental == true ? _timer.totalTime : _timer.time - _timer.numTick) ) );
        }

        private void TimerStoppedHandler( Timer timer )
        {
            // Output 0 fires when the timer stops, which makes this the node's only completion
            // path.
            actionTerminate.Execute( new Avocadow.Type.Tuple<int, int>( 0, _nodeId ) );
        }

        private void OwnionTimerTickedHandler( Ownion.Type.Timer timer )
        {
            assignIntValue.Execute( new Avocadow.Type.Tuple<int, int, int>( 1, _nodeId, (int)(increamental == true ? _ownionTimer.totalTime : _ownionTimer.time - _ownionTimer.numTick) ) );
        }

        private void OwnionTimerStoppedHandler( Ownion.Type.Timer timer )
        {
            actionTerminate.Execute( new Avocadow.Type.Tuple<int, int>( 0, _nodeId ) );
        }

        public override void Clean(AbstractQuest quest)
        {
            if( _timer != null )
            {
                if( isScore == true )
                {
                    // The score is stored in milliseconds; for example, a totalTime of 12.3456
                    // gives 12345.
                    quest.lastScore = (int)(_timer.totalTime * 1000.0f);
                }
                // The timer is unregistered first, so lookups by id stop finding it before it is
                // disposed.
                Provider<Timer>.instance.Remove( _id );
                _timer.Dispose();
                _timer.Stop();
                _timer = null;
            }
            // Both backends are checked, so a timer left over from a change of timerType is
            // released as well.
            if ( _ownionTimer != null)
            {
                if( isScore == true )
                {
                    quest.lastScore = (int)(_ownionTimer.totalTime * 1000.0f);
                }
                Provider<Ownion.Type.Timer>.instance.Remove( _id );
                _ownionTimer.Dispose();
                _ownionTimer.Stop();
                _ownionTimer = null;
            }
        }
    }
}
