using Ownion.Type;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class SkipTimerButton : MonoBehaviour
	{
		public Button button;

		private Timer _timer;
		private readonly Signal<int> _clicked = new Signal<int>();

		public Timer timer
		{
			get { return _timer; }
			set { _timer = value; }
		}

		public Signal<int> clicked
		{
			get { return _clicked; }
		}

		private void Start()
		{
			button.onClick.AddListener(ClickHandler);
		}

		private void ClickHandler()
		{
			_clicked.Execute(SkipTimer.GetPrice((int)(_timer.time - _timer.totalTime)));
		}
	}
}
