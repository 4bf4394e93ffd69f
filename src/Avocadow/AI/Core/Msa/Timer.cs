using Signal;

namespace Avocadow.AI.Core.Msa
{
	public partial class Timer
	{
		private Ownion.Type.Timer _timer;
		private Signal<Timer> _ticked = new Signal<Timer>();
		private Signal<Timer> _looped = new Signal<Timer>();
		private Signal<Timer> _stopped = new Signal<Timer>();

		public Timer(float time, bool loop, Environment environment)
		{
			_timer = new Ownion.Type.Timer(time, loop);
			_timer.ticked.Bind(TickedHandler);
			_timer.looped.Bind(LoopedHandler);
			_timer.stopped.Bind(StoppedHandler);
		}

		public Timer(float time, float tickDelay, bool loop, Environment environment)
		{
			_timer = new Ownion.Type.Timer(time, tickDelay, false, loop);
			_timer.ticked.Bind(TickedHandler);
			_timer.looped.Bind(LoopedHandler);
			_timer.stopped.Bind(StoppedHandler);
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

		public float time
		{
			get { return _timer.time; }
		}

		public float totalTime
		{
			get { return _timer.totalTime; }
		}

		public int numTick
		{
			get { return _timer.numTick; }
		}

		public void Start()
		{
			_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
		}

		public void AddTime(float extraTime)
		{
			_timer.AddTime(extraTime);
		}

		public void Dispose()
		{
			_timer.Dispose();
			_ticked.Dispose();
			_looped.Dispose();
			_stopped.Dispose();
		}

		private void TickedHandler(Ownion.Type.Timer timer)
		{
			_ticked.Execute(this);
		}

		private void StoppedHandler(Ownion.Type.Timer timer)
		{
			_stopped.Execute(this);
		}

		private void LoopedHandler(Ownion.Type.Timer timer)
		{
			_looped.Execute(this);
		}
	}
}
