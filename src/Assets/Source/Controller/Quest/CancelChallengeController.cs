using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using QuestTool.Type;

/// <summary>
/// When a player quits a challenge (partly opened the challenge card), we store to json the timer
/// so the next time the player goes for this challenge it will be blocked.
/// </summary>
public class CancelChallengeController : AbstractController
{
	private NetworkService _networkService;
	private UserModel _userModel;
	private Dictionary<string, string> _parameters = new Dictionary<string, string>();

	public CancelChallengeController() : base()
	{
	}

	public override void CreationComplete()
	{
		_userModel = GetModel<UserModel>();
		_networkService = GetService<NetworkService>();
	}

	public override void Execute()
	{
		// Both as-casts yield null for an unexpected event or quest type, and then the next member
		// access throws.
		QuestEvent questEvent = evt as QuestEvent;
		AbstractChallenge challenge = questEvent.quest as AbstractChallenge;
		// lastPlay is set locally before the request is sent, so the local timer does not depend
		// on the server reply.
		challenge.lastPlay = Timestamp.now;

		_networkService.SendRequest(NetworkRouteName.PLAYER_CHALLENGE_TIMER_UPDATE, new object[] { _userModel.playerId, challenge.uid }, _parameters);

		challenge.changed.Dispose();

		// Listeners get the event only after lastPlay is stamped and the request is sent.
		Dispatcher.BroadcastDown(evt);
	}

	public override void Reset()
	{
	}
}
