/*
 * Marks a contextual quest as finished by setting its bit in the player's contextualQuests mask.
 * It then sends the whole mask to the server as a player update.
 */
using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Assets.Source.Type.Quest.Contextual;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Assets.Source.Controller.Quest.Contextual
{
	public class EndContextualQuestController : AbstractController
	{
		private UserModel _userModel;
		private NetworkService _networkService;
		private Dictionary<string, string> _parameters = new Dictionary<string, string>();

		public EndContextualQuestController() : base()
		{
		}

		public static readonly string CONTEXTUAL_QUEST_PARAM = "contextual_quests";

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			var questEvent = evt as QuestEvent;

			// Only the low five bits of startQuestId choose the bit. Ids 0 to 31 each get their
			// own bit, while id 33 sets the same bit as id 1 (33 & 31 = 1). Setting a bit that is
			// already set leaves the mask unchanged.
			_userModel.contextualQuests |= (1 << (questEvent.startQuestId & 31));

			_parameters[CONTEXTUAL_QUEST_PARAM] = _userModel.contextualQuests.ToString();
			_networkService.SendRequest(NetworkRouteName.PLAYER_UPDATE, new object[] { _userModel.playerId }, _parameters);
		}

		public override void Reset()
		{
		}
	}
}
