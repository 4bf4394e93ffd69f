namespace Avocadow.AI.Core.Msa
{
	public partial class Timer
	{
		public bool isRunning
		{
			get { return _timer.isRunning; }
		}

		public void Pause()
		{
			_timer.Pause();
		}

		public void Resume()
		{
			_timer.Resume();
		}

		public void Reset(bool restart)
		{
			_timer.Reset(restart);
		}
	}
}
