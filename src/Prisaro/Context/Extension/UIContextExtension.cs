using Ownion.Context;
using Prisaro.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Service;

namespace Prisaro.Context.Extension
{
	public class UIContextExtension : AbstractContextExtension
	{
		public override void BindExtensionModels()
		{
			BindModel<UIModel>();
			BindModel<FirstCustomizationModel>();
		}

		public override void BindExtensionControllers()
		{
			BindController<PlayAnimatedUIController>(UIEvent.PLAY_ANIMATED_UI);
			BindController<FirstCustomizationNextStepController>(FirstCustomizationEvent.NEXT_STEP);
			BindController<SkipFirstCustomizationController>(FirstCustomizationEvent.SKIP_RIDER);
			BindController<SkipFirstCustomizationController>(FirstCustomizationEvent.RIDER_SKIPPED);
			BindController<SkipFirstCustomizationController>(FirstCustomizationEvent.SKIP_CANCELLED);
			BindController<EndFirstCustomizationController>(FirstCustomizationEvent.ENDED);
		}

		public override void BindExtensionServices()
		{
			RegisterService(new FirstCustomizationService());
		}
	}
}
