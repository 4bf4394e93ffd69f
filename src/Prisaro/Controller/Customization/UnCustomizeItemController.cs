using Ownion.Controller;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Model.Customization;

namespace Prisaro.Controller.Customization
{
	public class UnCustomizeItemController : AbstractController
	{
		private CustomizationModel _customizationModel;
		private InventoryModel _inventoryModel;
		private UserModel _userModel;

		public override void CreationComplete()
		{
			_customizationModel = GetModel<CustomizationModel>();
			_inventoryModel = GetModel<InventoryModel>();
			_userModel = GetModel<UserModel>();
		}

		public override void Execute()
		{
			CustomizationEvent customizationEvent = GetEvent<CustomizationEvent>();
			_customizationModel.UnCustomizeItem(_userModel.genderId, customizationEvent.owner, _inventoryModel.GetItemById(customizationEvent.itemId));
		}
	}
}
