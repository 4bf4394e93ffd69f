/*
 * Sets a challenge's last play time to now when it starts. It then sends a timer update to the
 * server with the "start" parameter set.
 */
using System.Collections.Generic;
using Ownion.Controller;
using QuestTool.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

public class StartChallengeController : AbstractController
{
	private UserModel _userModel;
	private NetworkService _networkService;
	private static readonly string START = "start";
	private Dictionary<string, string> _parameters = new Dictionary<string, string>();

	public StartChallengeController() : base()
	{
	}

	public override void CreationComplete()
	{
		_userModel = GetModel<UserModel>();
		_networkService = GetService<NetworkService>();
	}

	public override void Execute()
	{
		QuestEvent questEvent = evt as QuestEvent;
		AbstractChallenge challenge = questEvent.quest as AbstractChallenge;
		challenge.lastPlay = Timestamp.now;
		// bool.ToString gives "True", so that exact text is sent as the start value.
		_parameters[START] = true.ToString();

		_networkService.SendRequest(NetworkRouteName.PLAYER_CHALLENGE_TIMER_UPDATE, new object[] { _userModel.playerId, challenge.uid }, _parameters);
	}

	public override void Reset()
	{
	}
}
