using Json.Parser;
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using QuestTool.Scenaries;
using UnityEngine;

namespace Prisaro.Controller
{
	public class InitializePuzzlePiecesController : AbstractController
	{
		private static readonly string PUZZLE_PIECES_JSON = "JSON/Quests/PuzzlePieces";
		private static readonly string PUZZLE_PIECES = "puzzle_pieces";

		private PuzzlePieceModel _puzzlePieceModel;

		public override void CreationComplete()
		{
			_puzzlePieceModel = GetModel<PuzzlePieceModel>();
		}

		public override void Execute()
		{
			if (_puzzlePieceModel.puzzlePieces.Count == 0)
			{
				JSON json = new JSON() { serialized = Resources.Load<TextAsset>(PUZZLE_PIECES_JSON).text };
				foreach (JSON serialized in json.ToArray<JSON>("puzzles"))
				{
					PuzzlePiece puzzlePiece = new PuzzlePiece();
					puzzlePiece.uid = serialized.ToUInt32("uid");
					puzzlePiece.mapId = serialized.ToInt("mapId");
					_puzzlePieceModel.puzzlePieces.Add(puzzlePiece);
				}
			}
			_puzzlePieceModel.collected.Clear();
			_puzzlePieceModel.collected.AddRange(GetEvent<UserInfoEvent>().json.ToArray<uint>(PUZZLE_PIECES));
		}
	}
}
