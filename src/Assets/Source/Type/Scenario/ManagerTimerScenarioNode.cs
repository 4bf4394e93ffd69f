using Assets.Source.Service;
using Avocadow.Collections;
using Avocadow.NodalEditor;
using Avocadow.Type;
using QuestTool.Scenario;
using QuestTool.Type;

namespace Assets.Source.Type.Scenario
{
	public class ManagerTimerScenarioNode : ScenarioNode
	{
		public TimerControlEnum timercontrol;
		public bool triggerOnStop;

		private Ownion.Type.Timer _timer;
		private Avocadow.AI.Core.Msa.Timer _aiTimer;
		private int _nodeId;

		public ManagerTimerScenarioNode()
		{
			timercontrol = TimerControlEnum.STOP;
			_scenarioType = ScenarioType.MANAGE_TIMER;
		}

		public static Nodable Create()
		{
			ManagerTimerScenarioNode node = new ManagerTimerScenarioNode();
			Nodable nodable = new Nodable();
			nodable.decorated = node;
			node.type = (int)ScenarioType.MANAGE_TIMER;
			return nodable;
		}

		public override void SetInt(int entryId, int value)
		{
			_timer = Provider<Ownion.Type.Timer>.instance.Get(value);
			_aiTimer = Provider<Avocadow.AI.Core.Msa.Timer>.instance.Get(value);
		}

		public override void Execute(ScenarioService service, int nodeId, AbstractQuest quest, bool fromTerminate = false)
		{
			_nodeId = nodeId;
			if (_timer != null)
			{
				Control<Ownion.Type.Timer>(_timer.stopped, _timer.Start, _timer.Stop, _timer.Pause, _timer.Resume);
			}
			if (_aiTimer != null)
			{
				Control<Avocadow.AI.Core.Msa.Timer>(_aiTimer.stopped, _aiTimer.Start, _aiTimer.Stop, _aiTimer.Pause, _aiTimer.Resume);
			}
			actionTerminate.Execute(new Tuple<int, int>(0, nodeId));
		}

		private void Control<T>(global::Signal.Signal<T> stopped, System.Action start, System.Action stop, System.Action pause, System.Action resume)
		{
			if (timercontrol == TimerControlEnum.START)
			{
				if (triggerOnStop)
				{
					stopped.Bind(TimerStoppedHandler);
				}
				start();
			}
			else if (timercontrol == TimerControlEnum.STOP)
			{
				stop();
			}
			else if (timercontrol == TimerControlEnum.PAUSE)
			{
				pause();
			}
			else
			{
				resume();
			}
		}

		private void TimerStoppedHandler<T>(T timer)
		{
			actionTerminate.Execute(new Tuple<int, int>(1, _nodeId));
		}

		public override void Clean(AbstractQuest quest)
		{
			if (_timer != null)
			{
				_timer.stopped.Unbind(TimerStoppedHandler);
			}
			if (_aiTimer != null)
			{
				_aiTimer.stopped.Unbind(TimerStoppedHandler);
			}
			_timer = null;
			_aiTimer = null;
		}
	}
}
