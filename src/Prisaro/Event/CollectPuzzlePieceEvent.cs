using Ownion.Event;

using QuestTool.Scenaries;

namespace Prisaro.Event
{
	public class CollectPuzzlePieceEvent: MVCEvent
	{
		private PuzzlePiece _puzzlePiece;

		/// <summary>
		/// The map is a plain uint here, unlike the MapEnum that QuestEvent carries.
		/// </summary>
		private uint _map;

		public PuzzlePiece puzzlePiece
		{
			get { return _puzzlePiece; }
		}

		public uint map
		{
			get { return _map; }
		}

		// Init puzzle pieces//Called after the construction of puzzle pieces on random map and after collect pieces to display the right one
		public static readonly int INIT_PIECES = EventIdProvider.GetNextId("CollectPuzzlePieceEvent.INIT_PIECES");

		// Buy a piece
		public static readonly int BUY_PIECE = EventIdProvider.GetNextId("CollectPuzzlePieceEvent.COLLECT_PIECE");

		// Collect a piece
		public static readonly int COLLECT_PIECE = EventIdProvider.GetNextId("CollectPuzzlePieceEvent.COLLECT_PIECE");

		// Collect a chest
		public static readonly int COLLECT_TREASURE = EventIdProvider.GetNextId("CollectPuzzlePieceEvent.COLLECT_TREASURE");

		/// <summary>
		/// This is the only constructor, so every id of this class is sent with a piece and a map.
		/// </summary>
		public CollectPuzzlePieceEvent(int eventId, PuzzlePiece puzzlePiece, uint map)
			: base(eventId)
		{
			_puzzlePiece = puzzlePiece;
			_map = map;
		}
	}
}
