/*
 * Shows a sale badge on the store button when the store model flags a sale on any of five
 * inventory tabs. The badge is refreshed each time the store model's initialized signal fires.
 */
using UnityEngine;
using UnityEngine.UI;
using Ownion.Context;
using Ownion.Controller;
using Ownion.Event;
using Ownion.Common;
using Ownion.Mediator;
using Ownion.View;
using Ownion.Signal;
using Prisaro.Model;
using Prisaro.Service;
using Prisaro.Event;
using Prisaro.Type;

namespace Prisaro.Mediator
{
	public class StoreButtonSalesIconMediator : AbstractMediator
	{
		private StoreModel _storeModel;
		
		[SerializeField]
		private GameObject _salesIcon;
		
		private Button _button;
		
		public StoreButtonSalesIconMediator()
		{
			
		}

		public override void Initialize()
		{
			_storeModel = WaitModel<StoreModel>();
			
			_button = GetComponent<Button>();
			_button.interactable = false;
		}
		
		public override void ModelsReady()
		{
			System.Type type = ContextHandler.GetInstance().CurrentContext.GetType();
			
			_storeModel.initialized.Bind(StoreModelChangedHandler);
			
			// Sets the icon once right away; the handler ignores its bool argument.
			StoreModelChangedHandler(true);
		}
		
		private void SetIcon()
		{
			bool trueBool = true;
			bool isSale = _storeModel.mainStateSales[InventoryUIMainState.CONSUMABLE_TAB] || _storeModel.mainStateSales[InventoryUIMainState.HORSE_ITEM_TAB] || _storeModel.mainStateSales[InventoryUIMainState.HORSE_TAB] || _storeModel.mainStateSales[InventoryUIMainState.PACK_TAB] || _storeModel.mainStateSales[InventoryUIMainState.RIDER_ITEM_TAB] == trueBool;
			_salesIcon.SetActive(isSale);
		}
		
		private void StoreModelChangedHandler(bool a)
		{
			SetIcon();
		}
		
		public override void Destroy()
		{
			base.Destroy();
			
			// The null check covers a Destroy that runs when _storeModel was never set. The
			// HasCallback check avoids unbinding a handler that was never bound.
			if(_storeModel != null && _storeModel.initialized.HasCallback(StoreModelChangedHandler))
			{
				_storeModel.initialized.Unbind(StoreModelChangedHandler);
			}
		}
	}
}
