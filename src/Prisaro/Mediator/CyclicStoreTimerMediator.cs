/*
 * Drives the countdown on the cyclic shop tab until the next midnight of Timestamp.date, and
 * offers a paid early refresh. Changes from the application and inventory UI models start the
 * countdown only while the app is in a store state with the cyclic tab open, and stop it
 * otherwise. When the countdown runs out, a GET_CYCLIC_ITEMS event is dispatched. This mediator
 * also listens for that event and restarts the countdown, so each day rolls into the next. The
 * refresh path goes through a buying confirmation and then dispatches REFRESH_CYCLIC_ITEMS.
 */
using System;
using Ownion.Common;
using Ownion.Context;
using Ownion.Event;
using Ownion.Mediator;
using Ownion.Type;
using Ownion.View;
using UIManager;
using UnityEngine;
using UnityEngine.UI;
using OwnionLang.Model;
using OwnionLang.Type;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;

namespace Prisaro.Mediator
{
	public class CyclicStoreTimerMediator : AbstractMediator
	{
		[SerializeField][Space]
		private Text _timerText;
		[SerializeField]
		private Text _timerPriceText;
		[SerializeField]
		private GameObject _timerSaleRibbon;
		
		/// <summary>
		/// Only one timer is kept; StartTimer stops the previous one before replacing it.
		/// </summary>
		private Timer _timer;
		/// <summary>
		/// Seconds left until midnight, lowered by one on each tick; once it is zero, the timer is
		/// stopped and new items are requested.
		/// </summary>
		private int _timeRemaining;
		private ApplicationModel _applicationModel;
		private InventoryUIModel _inventoryUIModel;
		private LangModel _langModel;
		private StoreModel _storeModel;
		
		[Header("CONFIRM_REFRESH_CYCLIC_SHOP_TITLE")]
		public TranslationTuple CONFIRM_REFRESH_CYCLIC_SHOP_TITLE_TUPLE = new TranslationTuple();
		[Header("CONFIRM_REFRESH_CYCLIC_SHOP_CONTENT")]
		public TranslationTuple CONFIRM_REFRESH_CYCLIC_SHOP_CONTENT_TUPLE = new TranslationTuple();
		
		
		public CyclicStoreTimerMediator()
		{
			
		}

		public override void Initialize()
		{
			_applicationModel = GetModel<ApplicationModel>();
			_inventoryUIModel = GetModel<InventoryUIModel>();
			_langModel = GetModel<LangModel>();
			_storeModel = WaitModel<StoreModel>();
			
			_inventoryUIModel.storeMainStateChanged.Bind(StoreMainStateChangedHandler);
			_applicationModel.applicationStateChanged.Bind(ApplicationStateChangedHandler);
			
			// Binding here closes the daily loop: the dispatch in TimerTickedHandler reaches
			// GetCyclicItemsHandler, which starts a new countdown.
			Dispatcher.BindCallback(StoreEvent.GET_CYCLIC_ITEMS, GetCyclicItemsHandler);
		}
		
		public override void ModelsReady()
		{
			_timerPriceText.text = _storeModel.cyclicStoreConfiguration.refreshPrice.ToString();
			_timerSaleRibbon.SetActive(_storeModel.cyclicStoreConfiguration.hasDiscountOnRefreshPrice);
		}
		
		private void StoreMainStateChangedHandler(InventoryUIMainState storeState)
		{
			UpdateTimer();
		}
		
		private void ApplicationStateChangedHandler(ApplicationState state)
		{
			UpdateTimer();
		}
		
		private void UpdateTimer()
		{
			if(CanStartTimer())
			{
				StartTimer();
			}
			else
			{
				if (_timer != null)
				{
					_timer.Stop();
				}
			}
		}
		
		private bool CanStartTimer()
		{
			// True only for STORE or GIFT_FROM_STORE together with the cyclic shop tab; any other
			// combination stops the timer.
			return (_applicationModel.applicationState == ApplicationState.STORE || _applicationModel.applicationState == ApplicationState.GIFT_FROM_STORE) && _inventoryUIModel.storeMainState == InventoryUIMainState.CYCLIC_SHOP_TAB;
		}
		
		private void StartTimer()
		{
			// Example: at 22:30:00, dateTomorrow is the next day at 00:00:00 and _timeRemaining is
			// 5400 seconds.
			DateTime dateTomorrow = Timestamp.date.AddDays(1).Date;
			_timeRemaining = (int)(dateTomorrow - Timestamp.date).TotalSeconds;
			if(_timer != null)
			{
				_timer.Stop();
			}
			_timer = new Timer(_timeRemaining, 1, true);
			_timer.ticked.Bind(TimerTickedHandler);
			_timer.Start();
			
			_timer.Reset(false);
			// The label shows the full remaining time at once instead of waiting for the first
			// tick.
			_timerText.text = StringFormatter.GetFormatedTime(_timeRemaining, true, false);
		}
		
		private void TimerTickedHandler(Timer timer)
		{
			if(_timeRemaining > 0)
			{
				_timeRemaining--;
				_timerText.text = StringFormatter.GetFormatedTime((int)(timer.time - timer.totalTime), false, false);
			}
			else
			{
				_timer.Stop();
				Dispatcher.Dispatch(new StoreEvent(StoreEvent.GET_CYCLIC_ITEMS));
			}
		}
		
		public void RefreshCyclicStore()
		{
			Dispatcher.Dispatch(new BuyingConfirmationEvent(BuyingConfirmationEvent.ASK_BUYING_CONFIRMATION, null, _langModel.GetText(_langModel.LoadFileFromName(CONFIRM_REFRESH_CYCLIC_SHOP_TITLE_TUPLE.file), CONFIRM_REFRESH_CYCLIC_SHOP_TITLE_TUPLE.key), _langModel.GetText(_langModel.LoadFileFromName(CONFIRM_REFRESH_CYCLIC_SHOP_CONTENT_TUPLE.file), CONFIRM_REFRESH_CYCLIC_SHOP_CONTENT_TUPLE.key), new Price(_storeModel.cyclicStoreConfiguration.refreshPrice, 0), BoughtCyclicStoreRefresher, null));
		}
		
		/// <summary>
		/// The int from the confirmation callback is ignored; any confirmation sends a refresh
		/// request.
		/// </summary>
		private void BoughtCyclicStoreRefresher(int a)
		{
			Dispatcher.Dispatch(new StoreEvent(StoreEvent.REFRESH_CYCLIC_ITEMS));
		}
		
		public void GetCyclicItemsHandler(IEvent evt)
		{
			StartTimer();
		}
	}
}
