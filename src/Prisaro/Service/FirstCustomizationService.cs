using Ownion.Event;
using Ownion.Service;
using Prisaro.Event;
using Prisaro.Model;

namespace Prisaro.Service
{
	public class FirstCustomizationService : AbstractService
	{
		private FirstCustomizationModel _firstCustomizationModel;
		private bool _saving;

		public override void Start()
		{
			_firstCustomizationModel = GetModel<FirstCustomizationModel>();
			_firstCustomizationModel.ended.Bind(EndedHandler);
		}

		// What the first customization equipped is saved, then the player is back in game on its map.
		private void EndedHandler(bool ended)
		{
			_saving = true;
			Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.UPDATE_PLAYER_INVENTORY_DATABASE));
		}

		public override void Update()
		{
			if (_saving && GetService<NetworkService>().paused)
			{
				_saving = false;
				Dispatcher.Dispatch(new MVCEvent<ApplicationState>(ApplicationEvent.CHANGE_STATE, ApplicationState.IN_GAME));
				Dispatcher.Dispatch(new LoadingSceneEvent(LoadingSceneEvent.LOAD_CURRENT_MAP_SCENE));
			}
		}

		public override void Stop()
		{
			_firstCustomizationModel.ended.Unbind(EndedHandler);
		}
	}
}
