using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model.Customization;

namespace Prisaro.Controller.Customization
{
	public class ForceCustomizationController : AbstractController
	{
		private CustomizationModel _customizationModel;

		public override void CreationComplete()
		{
			_customizationModel = GetModel<CustomizationModel>();
		}

		public override void Execute()
		{
			ForceCustomizationEvent forceCustomizationEvent = GetEvent<ForceCustomizationEvent>();
			_customizationModel.Customize(forceCustomizationEvent.genderId, forceCustomizationEvent.owner, true, forceCustomizationEvent.items);
		}
	}
}
