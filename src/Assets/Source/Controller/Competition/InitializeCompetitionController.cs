using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Assets.Source.Controller.Competition
{
	public class InitializeCompetitionController : AbstractController
	{
		private static readonly string COMPETITIONS = "competitions";
		private static readonly string COMPETITION_ID = "competition_id";
		private static readonly string UNLOCKED = "unlocked";
		private static readonly string LAST_PLAY = "last_play";

		private CompetitionModel _competitionModel;
		private UserModel _userModel;
		private LoadAssetService _loadAssetService;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_competitionModel = GetModel<CompetitionModel>();
			_userModel = GetModel<UserModel>();
			_loadAssetService = GetService<LoadAssetService>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			List<Prisaro.Type.Competition> competitions = new CompetitionParser().Parse(_loadAssetService.LoadGameInfoTextAsset(CompetitionModel.COMPETITIONS_ASSET_NAME).text);
			_loadAssetService.DoneWith(CompetitionModel.COMPETITIONS_ASSET_NAME);

			_competitionModel.competitions.Clear();
			for (int i = 0; i < competitions.Count; i++)
			{
				_competitionModel.competitions[competitions[i].id] = competitions[i];
			}

			_networkService.SendRequest(NetworkRouteName.PLAYER_COMPETITION_INDEX, new object[] { _userModel.playerId }, PlayerCompetitionsHandler, null, string.Empty);
		}

		private void PlayerCompetitionsHandler(JSON json)
		{
			foreach (JSON state in json.ToArray<JSON>(COMPETITIONS))
			{
				Prisaro.Type.Competition competition;
				if (_competitionModel.competitions.TryGetValue(state.ToInt(COMPETITION_ID), out competition))
				{
					competition.isUnlocked = state.ToBoolean(UNLOCKED);
					competition.lastPlay = state.ToInt(LAST_PLAY);
				}
			}
		}
	}
}
