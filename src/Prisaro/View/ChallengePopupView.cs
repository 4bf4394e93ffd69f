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
	/// <summary>
	/// The popup of a challenge (its start, its success, its failure): its last and best scores, whether the
	/// current horse can play it (the start's validation), and its waiting time (timer, counting down from the challenge's last play for
	/// its repeat time) with the button that skips it. The leaderboard button raises showLeaderboard, the share
	/// button shareSignal (with the popup's id). Hidden, it forgets the listeners of its signals so that the next
	/// user binds its own.
	/// </summary>
	public class ChallengePopupView : StandardPopup
	{
		public SkipTimerButton skipButton;
		public Button leaderboardButton;
		public Button shareButton;

		private Timer _timer;
		private readonly Signal<bool> _showLeaderboard = new Signal<bool>();
		private readonly Signal<int> _shareSignal = new Signal<int>();

		/// <summary>The challenge's waiting time before it can be played again.</summary>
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

		/// <summary>Shows the challenge: its scores, its waiting time, and whether the horse can play it now.</summary>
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
