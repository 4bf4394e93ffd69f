using Assets.Source.Type.Enum;
using Json.Parser;
using Ownion.Controller;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;
using QuestTool.Parser;
using QuestTool.Scenaries;

namespace Prisaro.Controller
{
	public class InitializePuzzlePiecesController : AbstractController
	{
		private static readonly string PUZZLE_PIECES = "puzzle_pieces";

		private PuzzlePieceModel _puzzlePieceModel;
		private LoadAssetService _loadAssetService;

		public override void CreationComplete()
		{
			_puzzlePieceModel = GetModel<PuzzlePieceModel>();
			_loadAssetService = GetService<LoadAssetService>();
		}

		public override void Execute()
		{
			if (_puzzlePieceModel.puzzlePieces.Count == 0)
			{
				foreach (MapEnum map in MapModel.MAP_NAMES.Keys)
				{
					JSON json = _loadAssetService.LoadScenaries((int)map);
					_puzzlePieceModel.puzzlePieces.AddRange(ScenariesParser.ParsePuzzlePiece(json));
					PuzzleTreasure treasure = ScenariesParser.ParsePuzzleTreasure(json);
					if (treasure.prefab != null)
					{
						_puzzlePieceModel.treasures[(int)map] = treasure;
					}
				}
			}
			_puzzlePieceModel.collected.Clear();
			_puzzlePieceModel.collected.AddRange(GetEvent<UserInfoEvent>().json.ToArray<uint>(PUZZLE_PIECES));
			_puzzlePieceModel.state = ModelState.READY;
		}
	}
}
