/*
 * Asks the server to skip a challenge's cooking timer. The local changes are applied only in the
 * success handler: the hard currency balance from the response, a zero last-play time, and the
 * challengeSkipped signal fired with the challenge uid.
 */
using System.Collections.Generic;
using Ownion.Controller;
using QuestTool.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Json.Parser;

public class SkipCookingTimeController : AbstractController
{
	private UserModel _userModel;
	private CurrencyModel _currencyModel;
	private NetworkService _networkService;
	private AbstractChallenge _challenge;
	private QuestModel _questModel;
	private MapModel _mapModel;
	private Dictionary<string, string> _parameters = new Dictionary<string, string>();

	public SkipCookingTimeController() : base()
	{
	}

	public override void CreationComplete()
	{
		_userModel = GetModel<UserModel>();
		_currencyModel = GetModel<CurrencyModel>();
		_networkService = GetService<NetworkService>();
		_mapModel = GetModel<MapModel>();
		_questModel = GetDuplicate<QuestModel>(_mapModel.sceneId);
	}

	public override void Execute()
	{
		QuestEvent questEvent = evt as QuestEvent;
		// The challenge is held in a field because the success handler runs after Execute returns
		// and needs it. Reset sets it back to null.
		_challenge = questEvent.quest as AbstractChallenge;
		_networkService.SendRequest(NetworkRouteName.PLAYER_CHALLENGE_TIMER_SKIP, new object[] { _userModel.playerId, _challenge.uid }, _parameters, UpdateChallengeSuccessHandler);
	}

	private void UpdateChallengeSuccessHandler(JSON response)
	{
		// update hard currency after hard currency deducted on server side
		_currencyModel.SetHardCurrency(response.ToInt("hard_currency"), SourceType.CHALLENGE_SKIP_TIMER);

		// update last play time so it can be cook now
		_challenge.lastPlay = 0;
		// Listeners are notified only after both the currency and the last play time have changed,
		// so they see the updated values.
		_questModel.challengeSkipped.Execute(_challenge.uid);
	}

	public override void Reset()
	{
		_challenge = null;
	}
}
