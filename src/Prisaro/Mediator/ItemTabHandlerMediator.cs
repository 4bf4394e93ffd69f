/*
 * Keeps a group of child tab toggles in step with the inventory UI model's main state. Initialize
 * gathers every child Toggle, puts it in the ToggleGroup on this object and records the main state
 * of the ItemTabMediator beside it, so _toggles and _tabStates share indices. When the gift box,
 * inventory or store main state changes, or when callbacks are bound, MainStateChangedHandler
 * finds that state's index and turns the matching toggle on. Callbacks are bound in Initialize and
 * again in each OnEnable after it, and are unbound on disable and destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Ownion.Mediator;
using Prisaro.Model;
using Prisaro.Event;
using Prisaro.Type;

namespace Prisaro.Mediator
{
	/// <summary>
	/// Handle the tab button state. We add the main state in the TabButtons gameObject manually, 
	/// And we expect to have tab button in the childrens of this gameObject
	/// </summary>
	[AddComponentMenu( "Scripts/Prisaro/Mediator/GUI/ItemTabHandlerMediator" )]
	[RequireComponent( typeof( ToggleGroup ) ) ]
	public class ItemTabHandlerMediator : AbstractMediator
	{
		protected ApplicationModel _applicationModel;
		protected InventoryUIModel _inventoryUIModel;
		protected ToggleGroup _toggleGroup;
		protected bool _initialized;
		
		/// <summary>
		/// Kept parallel to _tabStates: entry i of both lists comes from the same child tab.
		/// </summary>
		protected List<Toggle> _toggles = new List<Toggle>();
		protected List<InventoryUIMainState> _tabStates = new List<InventoryUIMainState>();
		
		public ItemTabHandlerMediator()
		{
			
		}
		public override void Initialize ()
		{
			_toggleGroup = GetComponent<ToggleGroup>();
	        
			// Passing true also collects toggles on inactive children, so hidden tabs still get a
			// slot and an index.
			Toggle[] childrenButtons = GetComponentsInChildren<Toggle>( true );
			
			for( int indexToggle = 0; indexToggle < childrenButtons.Length; ++indexToggle )
			{
				childrenButtons[ indexToggle ].group = _toggleGroup;
				_toggleGroup.RegisterToggle( childrenButtons[ indexToggle ] );
				_toggles.Add( childrenButtons[ indexToggle ] );
				// Reads mainState from the ItemTabMediator on the same GameObject, so each child
				// Toggle is expected to carry one.
				_tabStates.Add ( childrenButtons[ indexToggle ].gameObject.GetComponent<ItemTabMediator>().mainState );
				
			}
			_applicationModel = GetModel<ApplicationModel>();
			_inventoryUIModel = GetModel<InventoryUIModel>();
			_initialized = true;
			BindCallbacks();
		}
		
		public override void Destroy ()
		{
			UnbindCallbacks();
		}
		
		public void OnEnable()
		{
			// Skipped before Initialize has run, because the models and lists are still empty
			// then. Afterwards it re-registers the toggles with the group and rebinds what
			// OnDisable unbound.
			if( _initialized == true )
			{
				for( int indexToggle = 0; indexToggle < _toggles.Count; indexToggle++ )
				{
					_toggleGroup.RegisterToggle( _toggles[ indexToggle ] );
				}
				BindCallbacks();
			}
		}
		
		public void OnDisable()
		{
			UnbindCallbacks();
		}
		
		protected void BindCallbacks()
		{
			if( _inventoryUIModel != null )
			{
				// The HasCallback checks stop the handler from being bound twice, since both
				// Initialize and OnEnable call this method.
				if( _inventoryUIModel.giftBoxMainStateChanged.HasCallback( MainStateChangedHandler ) == false )
				{
					_inventoryUIModel.giftBoxMainStateChanged.Bind( MainStateChangedHandler );
				}
				if( _inventoryUIModel.inventoryMainStateChanged.HasCallback( MainStateChangedHandler ) == false )
				{
					_inventoryUIModel.inventoryMainStateChanged.Bind( MainStateChangedHandler );
				}
				if( _inventoryUIModel.storeMainStateChanged.HasCallback( MainStateChangedHandler ) == false )
				{
					_inventoryUIModel.storeMainStateChanged.Bind( MainStateChangedHandler );
				}
				/*---- AT LOAD ----*/
				if( _applicationModel.applicationState == ApplicationState.GIFT_BOX )
				{
					// Selects the tab for the current application state at bind time, so the shown
					// tab matches the model even when no change event has fired since.
					MainStateChangedHandler( _inventoryUIModel.giftBoxMainState );
				}
				if( _applicationModel.applicationState == ApplicationState.CUSTOMIZATION ||
				    _applicationModel.applicationState == ApplicationState.FIRST_CUSTOMIZATION )
				{
					MainStateChangedHandler( _inventoryUIModel.inventoryMainState );
				}
				if( _applicationModel.applicationState == ApplicationState.GIFT_FROM_INVENTORY )
				{
					MainStateChangedHandler( _inventoryUIModel.inventoryMainState ); //tab "XX's inventory"
				}
				if( _applicationModel.applicationState == ApplicationState.STORE )
				{
					MainStateChangedHandler( _inventoryUIModel.storeMainState );
				}
				if( _applicationModel.applicationState == ApplicationState.GIFT_FROM_STORE )
				{
					// In GIFT_FROM_STORE the tab is chosen from the model's default constant, not
					// from storeMainState.
					MainStateChangedHandler( InventoryUIModel.DEFAULT_GIFT_FROM_STORE_MAIN_STATE ); //tab "store"
				}
			}
		}
		
		protected void UnbindCallbacks()
		{
			if( _inventoryUIModel != null )
			{
				if( _inventoryUIModel.giftBoxMainStateChanged.HasCallback( MainStateChangedHandler ) == true )
				{
					_inventoryUIModel.giftBoxMainStateChanged.Unbind( MainStateChangedHandler );
				}
				if( _inventoryUIModel.inventoryMainStateChanged.HasCallback( MainStateChangedHandler ) == true )
				{
					_inventoryUIModel.inventoryMainStateChanged.Unbind( MainStateChangedHandler );
				}
				if( _inventoryUIModel.storeMainStateChanged.HasCallback( MainStateChangedHandler ) == true )
				{
					_inventoryUIModel.storeMainStateChanged.Unbind( MainStateChangedHandler );
				}
			}
		}
		
		protected void MainStateChangedHandler( InventoryUIMainState mainState )
		{
			// The index found in _tabStates is used on _toggles, which relies on both lists being
			// filled in the same order.
			int indexToggle = _tabStates.IndexOf( mainState );
			// Setting isOn fires the Toggle's onValueChanged, so the tab's ItemTabMediator
			// restyles itself and, if it was off, dispatches a main state change event.
			// NotifyToggleOn then has the ToggleGroup switch the other toggles off.
			_toggles[ indexToggle ].isOn = true;
			_toggleGroup.NotifyToggleOn( _toggles[ indexToggle ] );
		}
	}
}
