/*
 * Drives one tab. When its Toggle turns on, it swaps in the selected sprite and text colour and
 * dispatches an event asking for its main state, picking the event by the current application
 * state. When the Toggle turns off, it restores the normal look. ItemTabHandlerMediator reads
 * mainState to map states to tabs.
 */
using UnityEngine;
using UnityEngine.UI;
using Ownion.Mediator;
using Ownion.Event;
using Prisaro.Model;
using Prisaro.Event;
using Prisaro.Type;

namespace Prisaro.Mediator
{
	/// <summary>
	/// Handle the tab item behaviour such as the on click event and the custom asset changes
	/// </summary>
	[AddComponentMenu( "Scripts/Prisaro/Mediator/GUI/ItemTabMediator" )]
	[RequireComponent( typeof( Image ) )]
	[RequireComponent( typeof( Toggle ) )]
	public class ItemTabMediator : AbstractMediator
	{
		/// <summary>
		/// The main state this tab stands for. It is sent in the dispatched event and matched by
		/// ItemTabHandlerMediator.
		/// </summary>
		[SerializeField]
		private InventoryUIMainState _mainState = InventoryUIModel.DEFAULT_INVENTORY_MAIN_STATE;
		
		[SerializeField]
		private Sprite _tabSprite;
		
		[SerializeField]
		private Sprite _selectedTabSprite;
		
		private ApplicationModel _applicationModel;
		
		private Image _image;
		private Toggle _toggle;
		private Text _text;
		/// <summary>
		/// Records whether the tab is already on, so a repeated on notification neither restyles
		/// the tab nor dispatches again.
		/// </summary>
		private bool _wasOn;
		
		public InventoryUIMainState mainState 
		{
			get 
			{
				return _mainState;
			} 
			set 
			{
				_mainState = value;
			}
		}
		
		public override void Initialize()
		{
			_image = GetComponent<Image>(); 
			_toggle = GetComponent<Toggle>();
			// The listener ignores the bool and OnValueChanged rereads _toggle.isOn instead.
			_toggle.onValueChanged.AddListener( ( bool a ) => { OnValueChanged(); } );
			_text = GetComponentInChildren<Text>();
			_applicationModel = GetModel<ApplicationModel>();
		}
		
		public override void Destroy()
		{
			if( _toggle != null )
			{
				_toggle.onValueChanged.RemoveAllListeners();
			}
		}
		
		public void OnValueChanged()
		{
			if( _toggle.isOn == true )
			{
				if( _wasOn == false )
				{
					_wasOn = true;
					_image.sprite = _selectedTabSprite;
					_text.color = InventoryUIModel.SELECTED_TAB_TEXT_COLOR;
					
					// CUSTOMIZATION, FIRST_CUSTOMIZATION and GIFT_FROM_INVENTORY share the
					// inventory event, while STORE and GIFT_FROM_STORE share the store event. Any
					// other state restyles the tab but dispatches nothing.
					if( _applicationModel.applicationState == ApplicationState.CUSTOMIZATION ||
					    _applicationModel.applicationState == ApplicationState.FIRST_CUSTOMIZATION ||
					    _applicationModel.applicationState == ApplicationState.GIFT_FROM_INVENTORY )
					{
						Dispatcher.Dispatch( new InventoryUIEvent( InventoryUIEvent.CHANGE_INVENTORY_MAIN_STATE, _mainState ) );
					}
					else if( _applicationModel.applicationState == ApplicationState.GIFT_BOX )
					{
						Dispatcher.Dispatch( new InventoryUIEvent( InventoryUIEvent.CHANGE_GIFTBOX_MAIN_STATE, _mainState ) );
					}
					else if( _applicationModel.applicationState == ApplicationState.STORE || 
					         _applicationModel.applicationState == ApplicationState.GIFT_FROM_STORE )
					{
						Dispatcher.Dispatch( new InventoryUIEvent( InventoryUIEvent.CHANGE_STORE_MAIN_STATE, _mainState ) );
					}
				}
			}
			else
			{
				_image.sprite = _tabSprite;
				_text.color = InventoryUIModel.TAB_TEXT_COLOR;
				_wasOn = false;
			}
		}
	}
}
