using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class MarkerController : AbstractController
	{
		public override void Execute()
		{
			MapEvent mapEvent = GetEvent<MapEvent>();
			MapModel mapModel = GetModel<MapModel>();
			if (evt.id == MapEvent.REMOVE_MARKER)
			{
				mapModel.markerIdToMarker.Remove(mapEvent.markerId);
				mapModel.markerIdToMarkerType.Remove(mapEvent.markerId);
				mapModel.markerIdToWorldPosition.Remove(mapEvent.markerId);
				return;
			}
			mapModel.markerIdToMarker[mapEvent.markerId] = mapEvent.marker;
			mapModel.markerIdToMarkerType[mapEvent.markerId] = mapEvent.markerType;
			mapModel.markerIdToWorldPosition[mapEvent.markerId] = mapEvent.worldPosition;
		}
	}
}
