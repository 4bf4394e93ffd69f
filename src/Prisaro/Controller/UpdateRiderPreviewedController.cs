/*
 * Refreshes the rider preview. It marks the rider owner dirty in CustomizationModel, then switches
 * the preview type to RIDER_ONLY with true and false, the same values HandleMainState uses for the
 * rider tab when not delayed.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class UpdateRiderPreviewedController : AbstractController
	{
		private CustomizationModel _customizationModel;
		private PreviewModel _previewModel;

		public UpdateRiderPreviewedController() : base()
		{
		}

		public override void CreationComplete()
		{
			_customizationModel = GetModel<CustomizationModel>();
			_previewModel = GetModel<PreviewModel>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			_customizationModel.ForceOwnerDirty(InventoryModel.RIDER_OWNER_ID);
			_previewModel.SetPreviewType(PreviewEnum.RIDER_ONLY, true, false);
		}
	}
}
