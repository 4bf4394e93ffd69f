using Json.Parser;
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class CollectPuzzleTreasureController : AbstractController
	{
		private static readonly string PUZZLE_TREASURE_COLLECTED = "puzzle_treasure_collected";

		private UserModel _userModel;
		private CurrencyModel _currencyModel;
		private NetworkService _networkService;

		public override void CreationComplete()
		{
			_userModel = GetModel<UserModel>();
			_currencyModel = GetModel<CurrencyModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_networkService.SendRequest(NetworkRouteName.PLAYER_PUZZLETREASURE_COLLECT, new object[] { _userModel.playerId }, PuzzleTreasureCollectedHandler);
		}

		private void PuzzleTreasureCollectedHandler(JSON json)
		{
			_userModel.puzzleTreasureCollected = json.ToInt(PUZZLE_TREASURE_COLLECTED);
			_currencyModel.SetSoftCurrency(json.ToInt(CurrencyModel.SOFT_CURRENCY), SourceType.PUZZLE_PIECE_TREASURE);
		}
	}
}
