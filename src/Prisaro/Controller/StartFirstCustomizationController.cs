using Ownion.Controller;
using Ownion.Event;
using Ownion.Model;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Controller
{
	public class StartFirstCustomizationController : AbstractController
	{
		private InventoryModel _inventoryModel;
		private StartingApplicationModel _startingApplicationModel;

		public override void Execute()
		{
			UserModel userModel = GetModel<UserModel>();
			_inventoryModel = GetModel<InventoryModel>();
			if (!userModel.firstConnection)
			{
				_startingApplicationModel = GetModel<StartingApplicationModel>();
				_startingApplicationModel.stateChanged.Bind(StartQueueStateChangedHandler);
				StartQueueStateChangedHandler(_startingApplicationModel.state);
				return;
			}
			userModel.firstConnection = false;
			if (_inventoryModel.state == ModelState.AVAILABLE)
			{
				InventoryStateChangedHandler(ModelState.AVAILABLE);
			}
			else
			{
				_inventoryModel.stateChanged.Bind(InventoryStateChangedHandler);
			}
		}

		// The first customization dresses the rider and the horse from the inventory: it starts once that is loaded.
		private void InventoryStateChangedHandler(ModelState state)
		{
			if (state == ModelState.AVAILABLE)
			{
				_inventoryModel.stateChanged.Unbind(InventoryStateChangedHandler);
				Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.FIRST_CUSTOMIZATION));
			}
		}

		// A returning player is in game once the start queue has run.
		private void StartQueueStateChangedHandler(ModelState state)
		{
			if (state == ModelState.READY)
			{
				_startingApplicationModel.stateChanged.Unbind(StartQueueStateChangedHandler);
				Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
			}
		}
	}
}
