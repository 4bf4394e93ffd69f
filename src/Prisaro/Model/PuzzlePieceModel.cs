using System.Collections.Generic;
using Ownion.Model;
using QuestTool.Scenaries;
using Signal;

namespace Prisaro.Model
{
	public class PuzzlePieceModel : IModel
	{
		private List<PuzzlePiece> _puzzlePieces = new List<PuzzlePiece>();
		private List<uint> _collected = new List<uint>();
		private Signal<PuzzlePiece> _pieceCollected = new Signal<PuzzlePiece>();

		public List<PuzzlePiece> puzzlePieces
		{
			get { return _puzzlePieces; }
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
			return _puzzlePieces.FindAll(delegate(PuzzlePiece piece) { return piece.mapId == mapId; }).Count;
		}

		public int GetNumCollected(int mapId)
		{
			return _puzzlePieces.FindAll(delegate(PuzzlePiece piece) { return piece.mapId == mapId && _collected.Contains(piece.uid); }).Count;
		}

		public void Reset()
		{
			_puzzlePieces.Clear();
			_collected.Clear();
		}

		public void Destroy()
		{
			_pieceCollected.Dispose();
		}
	}
}
