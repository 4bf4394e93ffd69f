using System.Collections.Generic;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Parser;
using Prisaro.Service;
using Prisaro.Type;

namespace Assets.Source.Controller.Competition
{
	public class InitializeCompetitionController : AbstractController
	{
		private CompetitionModel _competitionModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_competitionModel = GetModel<CompetitionModel>();
			_loadAssetService = GetService<LoadAssetService>();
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
		}
	}
}
