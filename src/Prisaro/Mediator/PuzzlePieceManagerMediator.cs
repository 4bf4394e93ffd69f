using Ownion.Mediator;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type.Enum;
using Prisaro.View;
using QuestTool.Scenaries;
using UIManager;

namespace Prisaro.Mediator
{
	public class PuzzlePieceManagerMediator : AbstractMediator
	{
		public static readonly object externalLoading = new object();

		private PuzzlePieceModel _puzzlePieceModel;

		public PuzzlePieceManagerMediator() { }

		public override void Initialize()
		{
			WaitModel<MapModel>();
			_puzzlePieceModel = WaitModel<PuzzlePieceModel>();
		}

		public override void ModelsReady()
		{
			_puzzlePieceModel.pieceCollected.Bind(PieceCollectedHandler);
			Dispatcher.Dispatch(new LoadingScreenEvent(LoadingScreenEvent.LOADED, externalLoading));
		}

		private void PieceCollectedHandler(PuzzlePiece puzzlePiece)
		{
			int collected = _puzzlePieceModel.GetNumCollected(puzzlePiece.mapId);
			int total = _puzzlePieceModel.GetNumPieces(puzzlePiece.mapId);
			PuzzlePiecePopup popup = (PuzzlePiecePopup)PopupManager.instance.PushView((int)PopUpNames.PUZZLE_PIECE);
			if (collected == total)
			{
				popup.completedMapId = puzzlePiece.mapId;
			}
			popup.FillPuzzlePiecePopup(collected, total, puzzlePiece.mapId, true);
			popup.cancelSignal.Bind(CancelPopupHandler);
		}

		private void CancelPopupHandler(int popupId)
		{
			PopupManager.instance.PopView();
		}

		public override void Destroy()
		{
			if (_puzzlePieceModel != null && _puzzlePieceModel.pieceCollected.HasCallback(PieceCollectedHandler))
			{
				_puzzlePieceModel.pieceCollected.Unbind(PieceCollectedHandler);
			}
		}
	}
}
