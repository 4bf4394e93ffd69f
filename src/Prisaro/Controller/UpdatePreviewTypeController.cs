/*
 * Chooses the preview type PreviewModel shows in response to application state changes, inventory
 * main-state changes, explicit preview type requests and horse switches. Store-like states and tab
 * changes go through HandleMainState, which maps the tab to a preview type. Paddock states and
 * horse events choose between the player and a buyable horse by comparing horse ids. The horse
 * model is the visiting paddock model when one exists, and the regular horses model otherwise,
 * both used through IHorseModel.
 */
using Ownion.Controller;
using Ownion.Event;
using Prisaro.Event;
using Prisaro.Interface;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;

namespace Prisaro.Controller
{
	public class UpdatePreviewTypeController : AbstractController
	{
		private ApplicationModel _applicationModel;
		private IHorseModel _horsesModel;
		private InventoryUIModel _inventoryUIModel;
		private PreviewModel _previewModel;

		public UpdatePreviewTypeController() : base()
		{
		}

		public override void CreationComplete()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_inventoryUIModel = GetModel<InventoryUIModel>();
			_previewModel = GetModel<PreviewModel>();

			// The choice between the two horse models is made when CreationComplete runs.
			if (ModelExists<VisitingPaddockModel>())
				_horsesModel = GetModel<VisitingPaddockModel>();

			else
				_horsesModel = GetModel<HorsesModel>();
		}

		public override void Reset()
		{
		}

		public override void Execute()
		{
			if (evt.id == ApplicationEvent.CHANGE_STATE)
			{
				try
				{
					// The cast throws when a CHANGE_STATE event is not an
					// MVCEvent<ApplicationState>. The empty catch below swallows that, along with
					// any exception from the calls inside, and the event is then ignored.
					ApplicationState state = ((MVCEvent<ApplicationState>) evt).content;

					// State changes pass delayed = true, while direct tab changes below use the
					// default of false.
					if (state == ApplicationState.CUSTOMIZATION || state == ApplicationState.FIRST_CUSTOMIZATION)
						HandleMainState(_inventoryUIModel.inventoryMainState, true);

					else if (state == ApplicationState.GIFT_BOX)
						HandleMainState(_inventoryUIModel.giftBoxMainState, true);

					else if (state == ApplicationState.STORE)
						HandleMainState(_inventoryUIModel.storeMainState, true);
					else if (state == ApplicationState.PADDOCK || state == ApplicationState.TRAINING_CHOICE)
						_previewModel.SetPreviewType(_horsesModel.IsPaddockHorseEqualsCurrentHorse() ? PreviewEnum.PLAYER : PreviewEnum.BUYABLE_HORSE, false, true);
				}
				catch (System.Exception)
				{
				}
			}

			else if (evt.id == InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE || evt.id == InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE || evt.id == InventoryUIEvent.CHANGE_STORE_MAIN_STATE)
			{
				HandleMainState(GetEvent<InventoryUIEvent>().mainState);
			}

			else if (evt.id == PreviewEvent.CHANGE_PREVIEW_TYPE)
			{
				_previewModel.SetPreviewType(GetEvent<PreviewEvent>().previewType, false, false);
			}

			else if (evt.id == PlayerEvent.SWITCH_PADDOCK_HORSE || evt.id == PlayerEvent.SWITCH_CURRENT_HORSE)
			{
				// Horse switches are ignored in CUSTOMIZATION, GIFT_BOX and STORE, the states
				// whose preview type comes from the inventory tabs.
				if (_applicationModel.applicationState != ApplicationState.CUSTOMIZATION && _applicationModel.applicationState != ApplicationState.GIFT_BOX && _applicationModel.applicationState != ApplicationState.STORE)
				{
					uint horseId = ((MVCEvent<uint>) evt).content;
					// Switching to the player's current horse shows the player preview; any other
					// horse id is previewed as a buyable horse.
					_previewModel.SetPreviewType(_horsesModel.GetCurrentHorse().id == horseId ? PreviewEnum.PLAYER : PreviewEnum.BUYABLE_HORSE, false, false);
				}
			}
		}

		/// <summary>
		/// Maps an inventory tab to a preview type. CONSUMABLE_TAB and PACK_TAB share the
		/// consumable preview, and any tab not listed falls to NONE. The second argument is always
		/// true here, unlike the direct calls in Execute, which pass false.
		/// </summary>
		private void HandleMainState(InventoryUIMainState mainState, bool delayed = false)
		{
			switch (mainState)
			{
				case InventoryUIMainState.CONSUMABLE_TAB:
				case InventoryUIMainState.PACK_TAB:
					_previewModel.SetPreviewType(PreviewEnum.CONSUMABLE, true, delayed);
					break;
				case InventoryUIMainState.HORSE_TAB:
					_previewModel.SetPreviewType(PreviewEnum.BUYABLE_HORSE, true, delayed);
					break;
				case InventoryUIMainState.HORSE_ITEM_TAB:
					_previewModel.SetPreviewType(PreviewEnum.HORSE_ONLY, true, delayed);
					break;
				case InventoryUIMainState.RIDER_ITEM_TAB:
					_previewModel.SetPreviewType(PreviewEnum.RIDER_ONLY, true, delayed);
					break;
				default:
					_previewModel.SetPreviewType(PreviewEnum.NONE, true, delayed);
					break;
			}
		}
	}
}
