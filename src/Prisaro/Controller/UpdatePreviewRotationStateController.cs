/*
 * Passes the preview state from a PreviewEvent to the listeners of PreviewModel's
 * previewRotationStateUpdated signal; this controller keeps no state of its own.
 */
using Ownion.Controller;
using Prisaro.Model;
using Prisaro.Event;

namespace Prisaro.Controller
{
	public class UpdatePreviewRotationStateController : AbstractController
	{
		private PreviewModel _previewModel;

		public UpdatePreviewRotationStateController() : base()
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
			_previewModel.previewRotationStateUpdated.Execute(GetEvent<PreviewEvent>().previewState);
		}
	}
}
