using Ownion.Type;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	/// <summary>
	/// A button that skips the rest of a timer for hard currency: clicked tells what skipping it costs now.
	/// </summary>
	public class SkipTimerButton : MonoBehaviour
	{
		public Button button;

		private Timer _timer;
		private readonly Signal<int> _clicked = new Signal<int>();

		/// <summary>The timer the button skips.</summary>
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
