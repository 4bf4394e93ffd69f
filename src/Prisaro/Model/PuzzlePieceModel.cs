using System.Collections.Generic;
using Ownion.Model;
using QuestTool.Scenaries;
using Signal;

namespace Prisaro.Model
{
	public class PuzzlePieceModel : AbstractStateModel
	{
		private List<PuzzlePiece> _puzzlePieces = new List<PuzzlePiece>();
		private Dictionary<int, PuzzleTreasure> _treasures = new Dictionary<int, PuzzleTreasure>();
		private List<uint> _collected = new List<uint>();
		private Signal<PuzzlePiece> _pieceCollected = new Signal<PuzzlePiece>();

		public List<PuzzlePiece> puzzlePieces
		{
			get { return _puzzlePieces; }
		}

		public Dictionary<int, PuzzleTreasure> treasures
		{
			get { return _treasures; }
		}

		public List<uint> collected
		{
			get { return _collected; }
		}

		public Signal<PuzzlePiece> pieceCollected
		{
			get { return _pieceCollected; }
		}

		public int GetNumPieces(int mapId)
		{
			return _puzzlePieces.FindAll(piece => piece.mapId == mapId).Count;
		}

		public int GetNumCollected(int mapId)
		{
			return _puzzlePieces.FindAll(piece => piece.mapId == mapId && _collected.Contains(piece.uid)).Count;
		}

		public override void Reset()
		{
			_puzzlePieces.Clear();
			_treasures.Clear();
			_collected.Clear();
		}

		public override void Destroy()
		{
			base.Destroy();
			_pieceCollected.Dispose();
		}
	}
}
