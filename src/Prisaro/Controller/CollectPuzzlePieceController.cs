using System.Collections.Generic;
using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Type;
using QuestTool.Scenaries;

namespace Prisaro.Controller
{
	public class CollectPuzzlePieceController : AbstractController
	{
		private static readonly string PUZZLE_PIECE_ID = "puzzle_piece_id";
		private static readonly string PUZZLE_PIECES = "puzzle_pieces";

		private PuzzlePieceModel _puzzlePieceModel;
		private UserModel _userModel;
		private NetworkService _networkService;
		private PuzzlePiece _puzzlePiece;

		public override void CreationComplete()
		{
			_puzzlePieceModel = GetModel<PuzzlePieceModel>();
			_userModel = GetModel<UserModel>();
			_networkService = GetService<NetworkService>();
		}

		public override void Execute()
		{
			_puzzlePiece = GetEvent<CollectPuzzlePieceEvent>().puzzlePiece;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters[PUZZLE_PIECE_ID] = _puzzlePiece.uid.ToString();
			_networkService.SendRequest(NetworkRouteName.PLAYER_PUZZLEPIECE_COLLECT, new object[] { _userModel.playerId }, parameters, PuzzlePieceCollectedHandler);
			Dispatcher.BroadcastDown(evt);
		}

		private void PuzzlePieceCollectedHandler(JSON json)
		{
			_puzzlePieceModel.collected.Clear();
			_puzzlePieceModel.collected.AddRange(json.ToArray<uint>(PUZZLE_PIECES));
			_puzzlePieceModel.pieceCollected.Execute(_puzzlePiece);
		}
	}
}
