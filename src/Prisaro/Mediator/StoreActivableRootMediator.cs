/*
 * Shows or hides store sub-panels based on the application state and the inventory UI tab. The
 * item filter is hidden on the cyclic shop tab, and the cyclic shop timer is shown only on that
 * tab while in a store state. Both signals feed the same recompute, so whichever one changes, both
 * roots are set from the current values of both models.
 */
using Ownion.Context;
using Ownion.Event;
using Ownion.Mediator;
using Prisaro.Model;
using Prisaro.Event;
using OwnionLang.Event;
using Popup.Event;
using UIManager;
using UnityEngine;
using UnityEngine.UI;
using Ownion.Controller;
using Ownion.Common;
using Ownion.View;
using Ownion.Signal;
using Prisaro.Constant;
using Prisaro.Context;
using Prisaro.Type;

namespace Prisaro.Mediator
{
	public class StoreActivableRootMediator : AbstractMediator
	{
		[SerializeField]
		private GameObject _itemFilterRoot;
		[SerializeField]
		private GameObject _videoRewardRoot;
		[SerializeField]
		private GameObject _cyclicShopTimerRoot;
		
		
		private InventoryUIModel _inventoryUIModel;
		private ApplicationModel _applicationModel;
		
		public StoreActivableRootMediator()
		{
			
		}

		public override void Initialize()
		{
			_inventoryUIModel = GetModel<InventoryUIModel>();
			_applicationModel = GetModel<ApplicationModel>();
		}
		
		public override void ModelsReady()
		{
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			_inventoryUIModel.storeMainStateChanged.Bind(InventoryUIMainStateChangedHandler);
			
			// Applies the current state at once, since the signals only report later changes.
			ApplicationStateChangedHandler(_applicationModel.applicationState);
			InventoryUIMainStateChangedHandler(_inventoryUIModel.storeMainState);
		}
		
		private void InventoryUIMainStateChangedHandler(InventoryUIMainState mainState)
		{
			SetActivableContent();
		}
		
		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			SetActivableContent();
		}
		
		private void SetActivableContent()
		{
			// The filter depends on the tab alone. With IN_GAME and the cyclic tab, the filter is
			// hidden, and the timer is hidden too because IsStoreState is false.
			_itemFilterRoot.SetActive(!(_inventoryUIModel.storeMainState == InventoryUIMainState.CYCLIC_SHOP_TAB));
			_cyclicShopTimerRoot.SetActive(IsStoreState() && _inventoryUIModel.storeMainState == InventoryUIMainState.CYCLIC_SHOP_TAB);
		}
		
		private bool IsStoreState()
		{
			return _applicationModel.applicationState == ApplicationState.STORE || _applicationModel.applicationState == ApplicationState.GIFT_FROM_STORE;
		}
	}
}
