/*
 * Handles three first-customization events. A skip request and a skip cancel each fire their
 * matching model signal with true. RIDER_SKIPPED jumps the step index past all rider steps.
 */
using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class SkipFirstCustomizationController : AbstractController
	{
		private FirstCustomizationModel _firstCustomizationModel;
		private InventoryModel _inventoryModel;
		private InventoryUIModel _inventoryUIModel;
		

		public override void CreationComplete()
		{
			_inventoryModel = GetModel<InventoryModel>();
			_inventoryUIModel = GetModel<InventoryUIModel>();
			_firstCustomizationModel = GetModel<FirstCustomizationModel>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			if(evt.id == FirstCustomizationEvent.SKIP_RIDER)
			{
				_firstCustomizationModel.riderSkipped.Execute(true);
			}
			else if(evt.id == FirstCustomizationEvent.RIDER_SKIPPED)
			{
				// Using the count of rider sub-states as the index lands on the first step after
				// them; for example, 4 rider steps use indexes 0–3, so the index becomes 4.
				_firstCustomizationModel.currentStepIdx = _firstCustomizationModel.riderStepsSubStates.Count;
			}
			else if(evt.id == FirstCustomizationEvent.SKIP_CANCELLED)
			{
				_firstCustomizationModel.skipCancelled.Execute(true);
			}
		}
	}
}
