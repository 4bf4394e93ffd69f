/*
 * Handles the end of a challenge run described by a QuestEvent, storing the run's score as the
 * last score first. On success it updates the best score, grants either an item or currency, and
 * sends a score update. On failure it only stamps a new play time and sends a timer update. Both
 * paths then dispose the challenge's changed signal and broadcast the event on down.
 */
using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using QuestTool.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

/// <summary>
/// When a player quits a challenge (partly opened the challenge card), we store to json the timer
/// so the next time the player goes for this challenge it will be blocked.
/// </summary>
public class TerminateChallengeController : AbstractController
{
	private UserModel _userModel;
	private InventoryModel _inventoryModel;
	private CurrencyModel _currencyModel;
	private NetworkService _networkService;
	private Dictionary<string, string> _parameters = new Dictionary<string, string>();
	private QuestEvent _questEvent;

	public TerminateChallengeController() : base()
	{
	}

	public override void CreationComplete()
	{
		_userModel = GetModel<UserModel>();
		_inventoryModel = GetModel<InventoryModel>();
		_currencyModel = GetModel<CurrencyModel>();
		_networkService = GetService<NetworkService>();
	}

	public override void Execute()
	{
		_questEvent = evt as QuestEvent;
		AbstractChallenge challenge = _questEvent.quest as AbstractChallenge;
		int score = _questEvent.score;
		bool success = _questEvent.success;

		challenge.lastScore = score;
		if (success)
		{
			SetScore(challenge, score, _questEvent.softCurrency, _questEvent.hardCurrency, _questEvent.itemRewardId);
		}
		else
		{
			SetTimer(challenge);
		}

		challenge.changed.Dispose();

		Dispatcher.BroadcastDown(evt);
	}

	private void SetScore(AbstractChallenge challenge, int score, int softReward, int hardReward, int itemReward)
	{
		if (challenge.timerBased)
		{
			// For timer-based challenges a lower score is better, and a best score of 0 counts as
			// no score yet. With best 0, a score of 45 is taken; a later score of 50 keeps 45.
			challenge.currentBestScore = score < challenge.currentBestScore || challenge.currentBestScore == 0 ? score : challenge.currentBestScore;
		}
		else
		{
			// Otherwise a higher score is better: with best 30, a score of 25 keeps 30.
			challenge.currentBestScore = score > challenge.currentBestScore ? score : challenge.currentBestScore;
		}

		challenge.lastPlay = Timestamp.now;

		_parameters["score"] = challenge.currentBestScore.ToString();

		// The item replaces the currency reward only when all three hold: an item id is given,
		// this run set or matched the best score, and the last score's star rating beats the
		// previous best's. In every other case soft and hard currency are granted.
		if (itemReward > 0 && challenge.currentBestScore == score && challenge.GetPreviousBestScoreStar() < challenge.GetLastScoreStar())
		{
			_parameters["item_reward_id"] = itemReward.ToString();
			// The local inventory is credited right away, before the score request below is sent.
			_inventoryModel.AddPlayerItem((uint) itemReward, SourceType.CHALLENGE, 1);
		}
		else
		{
			_parameters["soft_currency"] = softReward.ToString();
			_parameters["hard_currency"] = hardReward.ToString();

			_currencyModel.AddDeltaToSoftCurrency(softReward, SourceType.CHALLENGE);
			_currencyModel.AddDeltaToHardCurrency(hardReward, SourceType.CHALLENGE);
		}

		// The request carries the best score, which can differ from this run's score.
		_networkService.SendRequest(NetworkRouteName.PLAYER_CHALLENGE_SCORE_UPDATE, new object[] { _userModel.playerId, challenge.uid }, _parameters, TerminateChallengeSucceed);
	}

	private void SetTimer(AbstractChallenge challenge)
	{
		challenge.lastPlay = Timestamp.now;
		// The failure path sends the timer route with whatever _parameters already holds.
		_networkService.SendRequest(NetworkRouteName.PLAYER_CHALLENGE_TIMER_UPDATE, new object[] { _userModel.playerId, challenge.uid }, _parameters);
	}

	private void TerminateChallengeSucceed(JSON json)
	{
	}

	public override void Reset()
	{
	}
}
