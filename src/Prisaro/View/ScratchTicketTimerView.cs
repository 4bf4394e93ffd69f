using Ownion.Type;
using Prisaro.Model;
using Signal;
using UIManager;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ScratchTicketTimerView : MonoBehaviour
	{
		public Button skipButton;

		[SerializeField]
		private Text _timerText;

		private Timer _timer;
		private bool _isGolden;
		private readonly Signal<ScratchTicketTimerView> _timerSkipped = new Signal<ScratchTicketTimerView>();
		private readonly Signal<bool> _timerEnded = new Signal<bool>();

		public Timer timer
		{
			get { return _timer; }
		}

		public bool isRunning
		{
			get { return _timer != null && _timer.isRunning; }
		}

		public Signal<ScratchTicketTimerView> timerSkipped
		{
			get { return _timerSkipped; }
		}

		public Signal<bool> timerEnded
		{
			get { return _timerEnded; }
		}

		private void Awake()
		{
			skipButton.onClick.AddListener(SkipButtonClickHandler);
		}

		public void StartTimer(bool isGolden, int duration, int startTime)
		{
			_isGolden = isGolden;

			if (_timer != null)
			{
				_timer.Dispose();
			}

			_timer = new Timer(startTime + duration - Timestamp.now, 1f, false);
			_timer.ticked.Bind(TimerTickedHandler);
			_timer.stopped.Bind(TimerStoppedHandler);
			_timer.Start();

			TimerTickedHandler(_timer);
		}

		public void ValidSkipTimer()
		{
			_timer.Stop();
		}

		public void CancelSkipTimer()
		{
			skipButton.interactable = true;
		}

		private void SkipButtonClickHandler()
		{
			skipButton.interactable = false;
			_timerSkipped.Execute(this);
		}

		private void TimerTickedHandler(Timer timer)
		{
			_timerText.text = StringFormatter.GetFormatedTime((int)(timer.time - timer.totalTime), true, false);
		}

		private void TimerStoppedHandler(Timer timer)
		{
			_timerEnded.Execute(_isGolden);
		}

		private void OnDestroy()
		{
			if (_timer != null)
			{
				_timer.Dispose();
			}
		}
	}
}
