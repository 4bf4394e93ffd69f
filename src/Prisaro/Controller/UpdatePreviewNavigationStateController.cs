/*
 * Passes the preview state from a PreviewEvent to the listeners of PreviewModel's
 * previewNavigationStateUpdated signal; this controller keeps no state of its own.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class UpdatePreviewNavigationStateController : AbstractController
	{
		private PreviewModel _previewModel;

		public UpdatePreviewNavigationStateController() : base()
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
			_previewModel.previewNavigationStateUpdated.Execute(GetEvent<PreviewEvent>().previewState);
		}
	}
}
