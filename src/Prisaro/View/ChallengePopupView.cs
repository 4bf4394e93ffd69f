using OwnionLang.Model;
using Ownion.Type;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Signal;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ChallengePopupView : StandardPopup
	{
		public SkipTimerButton skipButton;
		public Button leaderboardButton;
		public Button shareButton;

		private Timer _timer;
		private readonly Signal<bool> _showLeaderboard = new Signal<bool>();
		private readonly Signal<int> _shareSignal = new Signal<int>();

		public Timer timer
		{
			get { return _timer; }
		}

		#region Signals
		public Signal<bool> showLeaderboard
		{
			get { return _showLeaderboard; }
		}

		public Signal<int> shareSignal
		{
			get { return _shareSignal; }
		}
		#endregion

		public override void Start()
		{
			base.Start();

			if (leaderboardButton != null)
			{
				leaderboardButton.onClick.AddListener(LeaderboardClickHandler);
			}
			if (shareButton != null)
			{
				shareButton.onClick.AddListener(ShareClickHandler);
			}
		}

		public void FillChallengePopup(AbstractChallenge challenge, Horse currentHorse, LangModel langModel,
			NavigationModel navigationModel, UserModel userModel, LoadAssetService loadAssetService)
		{
			int waitingTime = challenge.lastPlay + challenge.repeatTime - Timestamp.now;
			bool waiting = waitingTime > 0;

			if (_timer != null)
			{
				_timer.Dispose();
			}
			_timer = new Timer(waiting ? waitingTime : 0, 1f, waiting);
			skipButton.timer = _timer;
			skipButton.gameObject.SetActive(waiting);

			UpdateText("LastScore", challenge.lastScore.ToString());
			UpdateText("BestScore", challenge.currentBestScore.ToString());

			if (GetId() == (int)PopUpNames.START_CHALLENGE)
			{
				validationButton.interactable = !waiting &&
					challenge.requirements.IsHorseFitRequirements(currentHorse, true) &&
					(~challenge.requirePSMask | currentHorse.stampMask) == -1;
			}
		}

		public override void Hide()
		{
			base.Hide();

			skipButton.clicked.Dispose();
			_showLeaderboard.Dispose();
			_shareSignal.Dispose();
		}

		private void LeaderboardClickHandler()
		{
			_showLeaderboard.Execute(true);
		}

		private void ShareClickHandler()
		{
			_shareSignal.Execute(GetId());
		}
	}
}
