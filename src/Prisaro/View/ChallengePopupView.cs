using System.Collections.Generic;
using Assets.Source.View.Popup.Components;
using Assets.Source.View.RewardGroup;
using OwnionLang.Model;
using Ownion.Type;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Signal;
using UnityEngine;
using UnityEngine.UI;

namespace Prisaro.View
{
	public class ChallengePopupView : NavigationPopup
	{
		public SkipTimerButton skipButton;
		public Button leaderboardButton;
		public QuestRequirementsView questRequirementsView;
		public RewardView reward;

		private Timer _timer;
		private readonly Signal<bool> _showLeaderboard = new Signal<bool>();
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public Timer timer
		{
			get { return _timer; }
		}

		#region Signals
		public Signal<bool> showLeaderboard
		{
			get { return _showLeaderboard; }
		}
		#endregion

		public override void Start()
		{
			base.Start();

			if (leaderboardButton != null)
			{
				leaderboardButton.onClick.AddListener(LeaderboardClickHandler);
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

			_parameters[DialogModel.TRANSLATE_KEY_PLAYER_NAME] = userModel.playerName;
			_parameters[DialogModel.TRANSLATE_KEY_CURRENT_HORSE_NAME] = currentHorse.name;
			foreach (KeyValuePair<string, string> pair in challenge.texts)
			{
				UpdateText(pair.Key, pair.Value, _parameters);
			}
			UpdateText("LastScore", challenge.lastScore.ToString());
			UpdateText("BestScore", challenge.currentBestScore.ToString());
			FillPopup(navigationModel);

			if (GetId() == (int)PopUpNames.START_CHALLENGE)
			{
				questRequirementsView.SetQuest(challenge.requirements, challenge.requirePSMask, currentHorse, langModel, true);
				validationButton.interactable = !waiting &&
					challenge.requirements.IsHorseFitRequirements(currentHorse, true) &&
					(~challenge.requirePSMask | currentHorse.stampMask) == -1;
			}
			else if (GetId() == (int)PopUpNames.FINISH_CHALLENGE_SUCCESS)
			{
				int star = challenge.GetLastScoreStar() - 1;
				Sprite rewardItemSprite = null;
				if (challenge.itemRewards[star] != null)
				{
					rewardItemSprite = loadAssetService.LoadSpriteAsset(challenge.itemRewards[star].thumbnailNames[userModel.genderId]);
				}
				reward.SetReward(challenge.softCurrencyRewards[star], challenge.hardCurrencyRewards[star], rewardItemSprite);
			}
		}

		public override void Hide()
		{
			base.Hide();

			skipButton.clicked.Dispose();
			_showLeaderboard.Dispose();
		}

		private void LeaderboardClickHandler()
		{
			_showLeaderboard.Execute(true);
		}
	}
}
