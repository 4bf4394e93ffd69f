using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model.Customization;

namespace Prisaro.Controller.Customization
{
	public class ItemCustomizedController : AbstractController
	{
		private CustomizationModel _customizationModel;

		public override void CreationComplete()
		{
			_customizationModel = GetModel<CustomizationModel>();
		}

		public override void Execute()
		{
			CustomizationEvent customizationEvent = GetEvent<CustomizationEvent>();
			_customizationModel.OnItemCustomized(customizationEvent.owner, customizationEvent.itemId);
		}
	}
}
