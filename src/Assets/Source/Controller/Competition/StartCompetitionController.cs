using Json.Parser;
using Ownion.Controller;
using Prisaro.Context;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;

namespace Assets.Source.Controller.Competition
{
	public class StartCompetitionController : AbstractController
	{

		private CompetitionModel _competitionModel;
		private UserModel _userModel;
		private NetworkService _networkService;
		private int _competitionId;

		public override void CreationComplete()
		{
			_competitionModel = GetModel<CompetitionModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_competitionId = GetEvent<CompetitionEvent>().competitionId;
			_networkService.SendRequest(NetworkRouteName.PLAYER_COMPETITION_START, new object[] { _userModel.playerId, _competitionId }, CompetitionStartedHandler, null, string.Empty);
		}

		private void CompetitionStartedHandler(JSON json)
		{
			_competitionModel.currentCompetitionId = _competitionId;
			Dispatcher.Dispatch(new LoadingSceneEvent(LoadingSceneEvent.LOAD_SCENE, CompetitionContext.COMPETITION_SCENE));
		}
	}
}
