using Ownion.Context;
using Ownion.Event;
using Ownion.EventDispatcher;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Context.Extension
{
	public class MapExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<MapModel>();
			BindModel<HiddenCollectibleModel>();
			BindModel<PuzzlePieceModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<InitializeHiddenCollectibleTimersController>(InitHiddenCollectibleEvent.INIT);
			BindController<InitializeHiddenCollectibleController>(QuestEvent.INIT_HIDDEN_COLLECTIBLES);
			BindController<CollectHiddenCollectibleController>(CollectHiddenCollectibleEvent.COLLECT);
			BindController<InitializePuzzlePiecesController>(UserInfoEvent.INIT_USER);
			BindController<CollectPuzzlePieceController>(CollectPuzzlePieceEvent.COLLECT_PIECE);
			BindController<CollectPuzzleTreasureController>(CollectPuzzlePieceEvent.COLLECT_TREASURE);
			BindController<InitializeMapController>(MapEvent.INITIALIZE);
			BindController<UpdateMapPreviewController>(MapEvent.UPDATE_MAP_PREVIEW);
			BindController<MarkerController>(MapEvent.CREATE_MARKER);
			BindController<MarkerController>(MapEvent.UPDATE_MARKER);
			BindController<MarkerController>(MapEvent.REMOVE_MARKER);
		}

		public override void DispatchStartEvents(Dispatcher dispatcher)
		{
			dispatcher.Dispatch(new MVCEvent(MapEvent.INITIALIZE));
		}
	}
}
