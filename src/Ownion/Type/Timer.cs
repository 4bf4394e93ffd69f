using System.Collections.Generic;
using Signal;

namespace Ownion.Type
{
	public class Timer
	{
		private static readonly List<Timer> _running = new List<Timer>();
		private static int _updatedFrame = -1;

		private float _time;
		private float _tickDelay;
		private bool _loop;
		private float _totalTime;
		private float _sinceTick;
		private int _numTick;
		private Signal<Timer> _ticked = new Signal<Timer>();
		private Signal<Timer> _looped = new Signal<Timer>();
		private Signal<Timer> _stopped = new Signal<Timer>();

		public Timer(float time, bool looped)
		{
			_time = time;
			_tickDelay = time;
			_loop = looped;
		}

		public Timer(float time, float tickDelay, bool autoStart)
		{
			_time = time;
			_tickDelay = tickDelay;
			if (autoStart)
			{
				Start();
			}
		}

		public Timer(float time, float tickDelay, bool autoStart, bool looped) : this(time, tickDelay, autoStart)
		{
			_loop = looped;
		}

		public float time
		{
			get { return _time; }
		}

		public float totalTime
		{
			get { return _totalTime; }
		}

		public int numTick
		{
			get { return _numTick; }
		}

		public bool isRunning
		{
			get { return _running.Contains(this); }
		}

		public Signal<Timer> ticked
		{
			get { return _ticked; }
		}

		public Signal<Timer> looped
		{
			get { return _looped; }
		}

		public Signal<Timer> stopped
		{
			get { return _stopped; }
		}

		public void Start()
		{
			_totalTime = 0f;
			_sinceTick = 0f;
			_numTick = 0;
			Resume();
		}

		public void Stop()
		{
			_running.Remove(this);
		}

		public void Pause()
		{
			_running.Remove(this);
		}

		public void Resume()
		{
			if (!_running.Contains(this))
			{
				_running.Add(this);
			}
		}

		public void AddTime(float extraTime)
		{
			_time += extraTime;
		}

		public void Reset(bool restart)
		{
			_totalTime = 0f;
			_sinceTick = 0f;
			_numTick = 0;
			if (restart)
			{
				Start();
			}
		}

		public void Dispose()
		{
			Stop();
			_ticked.Dispose();
			_looped.Dispose();
			_stopped.Dispose();
		}

		internal static void UpdateTimers(float deltaTime)
		{
			if (_updatedFrame == UnityEngine.Time.frameCount)
			{
				return;
			}
			_updatedFrame = UnityEngine.Time.frameCount;
			foreach (Timer timer in _running.ToArray())
			{
				timer.Advance(deltaTime);
			}
		}

		private void Advance(float deltaTime)
		{
			_totalTime += deltaTime;
			_sinceTick += deltaTime;
			while (_tickDelay > 0f && _sinceTick >= _tickDelay && _numTick * _tickDelay < _time)
			{
				_sinceTick -= _tickDelay;
				_numTick++;
				_ticked.Execute(this);
			}
			if (_totalTime >= _time)
			{
				if (_loop)
				{
					_totalTime -= _time;
					_numTick = 0;
					_looped.Execute(this);
				}
				else
				{
					Stop();
					_stopped.Execute(this);
				}
			}
		}
	}
}
