/*
 * Shows or hides a drop-down entry's sales icon from the store model's per-sub-state sales flags.
 * The icon is recomputed each time the sub state is assigned and again once the models are ready,
 * so the two can happen in either order.
 */
using Prisaro.Model;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.Model;
using Prisaro.Type;
using UnityEngine;

namespace Prisaro.Mediator
{
	public class DropDownEntryIconSalesMediator : AbstractMediator
	{
		#region Models
		[SerializeField]
		private StoreModel _storeModel;
		#endregion
		
		#region UI Elements
		[SerializeField]
		private GameObject _icon;
		#endregion
		
		private InventoryUISubState _inventoryUISubState;
		public InventoryUISubState inventoryUISubState
		{
			set
			{
				_inventoryUISubState = value;
				SetIcon();
			}
		}
		
		#region MonoBehaviour Methods
		
		public override void Initialize()
		{
			_storeModel = WaitModel<StoreModel>();
		}
		
		public override void ModelsReady()
		{
			SetIcon();
		}

        private void SetIcon()
        {
            // The icon stays hidden while the store model is absent or not in the OK state, and it
            // is always hidden for the ALL sub state.
            if (_storeModel == null || _storeModel.state != ModelState.OK || _inventoryUISubState == InventoryUISubState.ALL)
            {
                _icon.SetActive(false);
            }
            else 
            {
                _icon.SetActive(_storeModel.subStateSales[_inventoryUISubState]);
            }
        }
        #endregion
    }
}
