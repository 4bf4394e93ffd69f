/*
 * Clears all previewed items in PreviewModel for the application state and trigger signal named by
 * a PreviewEvent, passing both values straight to ResetAllItemsPreviewed.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class CleanPreviewedItemsController : AbstractController
	{
		private PreviewModel _previewModel;

		public CleanPreviewedItemsController() : base()
		{
		}

		public override void CreationComplete()
		{
			_previewModel = GetModel<PreviewModel>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			PreviewEvent previewEvent = GetEvent<PreviewEvent>();

			_previewModel.ResetAllItemsPreviewed(previewEvent.applicationState, previewEvent.triggerSignal);
		}
	}
}
