/*
 * A popup with three toggles that switch between the trophy, leaderboard and cross-reward panels,
 * activating one and deactivating the other two. Listeners are added on every Show and removed on
 * Hide, so reopening the popup doesn't stack handlers.
 */
using Prisaro.Service;
using UIManager;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{

	public class TrophyPopup : StandardPopup
	{
		public Toggle leaderboardToggle;
		public Toggle trophyToggle;
		public Toggle crossRewardToggle;
		public GameObject _trophyPannelRoot;
		public GameObject _leaderboardPannelRoot;
		public GameObject _crossRewardPanelRoot;

		public override void Show()
		{
			base.Show();

			leaderboardToggle.onValueChanged.AddListener(SelectLeaderboardPannel);
			trophyToggle.onValueChanged.AddListener(SelectTrophyPannel);
			crossRewardToggle.onValueChanged.AddListener(SelectCrossRewardPanel);
		}

		public override void Hide()
		{
			base.Hide();

			// RemoveAllListeners drops only listeners added from script, so any wired in the
			// inspector remain.
			leaderboardToggle.onValueChanged.RemoveAllListeners();
			trophyToggle.onValueChanged.RemoveAllListeners();
			crossRewardToggle.onValueChanged.RemoveAllListeners();
		}

		public void SelectLeaderboardPannel(bool isOn)
		{
			// Unlike the other two selectors, this one tests that the leaderboard root exists
			// rather than whether it is already active; re-selecting it just re-applies the same
			// state.
			if (isOn && _leaderboardPannelRoot)
			{
				_leaderboardPannelRoot.SetActive(true);
				_trophyPannelRoot.SetActive(false);
				_crossRewardPanelRoot.SetActive(false);
			}
		}

		public void SelectTrophyPannel(bool isOn)
		{
			if (isOn && !_trophyPannelRoot.activeSelf)
			{
				_leaderboardPannelRoot.SetActive(false);
				_trophyPannelRoot.SetActive(true);
				_crossRewardPanelRoot.SetActive(false);
			}
		}

		public void SelectCrossRewardPanel(bool isOn)
		{
			if (isOn && ! _crossRewardPanelRoot.activeSelf)
			{
				_trophyPannelRoot.SetActive(false);
				_leaderboardPannelRoot.SetActive(false);
				_crossRewardPanelRoot.SetActive(true);
			}
		}
	}
}
