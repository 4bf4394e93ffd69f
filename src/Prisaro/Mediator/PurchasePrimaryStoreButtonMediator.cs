/*
 * Keeps the attached Button disabled until the store model reports that the primary store items
 * are unlocked, then enables it once.
 */
using Ownion.Common;
using Ownion.Context;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.View;
using UIManager;
using UnityEngine;
using UnityEngine.UI;
using OwnionLang.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Mediator
{
	[RequireComponent(typeof(Button))]
	public class PurchasePrimaryStoreButtonMediator : AbstractMediator
	{
		private StoreModel _storeModel;
		private Button _button;
		
		
		public PurchasePrimaryStoreButtonMediator()
		{
			
		}

		public override void Initialize()
		{
			_button = GetComponent<Button>();
			_storeModel = WaitModel<StoreModel>();
			_button.interactable = false;
		}
		
		public override void ModelsReady()
		{
			if(!_storeModel.areStoreItemsLocked)
			{
				_button.interactable = true;
			}
			else
			{
				// While still locked, wait for the signal. The handler unbinds itself on the first
				// unlocked value, so later lock changes no longer touch the button.
				_storeModel.primaryStoreItemsLocked.Bind(PrimaryStoreItemsLockedHandler);
			}
		}
		
		private void PrimaryStoreItemsLockedHandler(bool locked)
		{
			if(!locked)
			{
				_storeModel.primaryStoreItemsLocked.Unbind(PrimaryStoreItemsLockedHandler);
				_button.interactable = true;
			}
		}
	}
}
