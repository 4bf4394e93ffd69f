using System.Collections.Generic;
using Ownion.Model;
using Prisaro.Interface;
using Prisaro.Type;
using Signal;

namespace Prisaro.Model
{
	public class StoreModel : AbstractStateModel, IPlayerDataModel
	{
		public static readonly object externalLoading = new object();

		private Dictionary<uint, StoreItem> _storeItems = new Dictionary<uint, StoreItem>();
		private List<StoreItem> _cyclicStoreItems = new List<StoreItem>();
		private CyclicStoreConfiguration _cyclicStoreConfiguration;
		private int _salesExpirationDelay;
		private Dictionary<InventoryUIMainState, bool> _mainStateSales = new Dictionary<InventoryUIMainState, bool>();
		private Dictionary<InventoryUISubState, bool> _subStateSales = new Dictionary<InventoryUISubState, bool>();
		private bool _areStoreItemsLocked;
		private bool _arePrimaryStoreItemsLocked = true;

		private Signal<bool> _initialized = new Signal<bool>();
		private Signal<bool> _storeItemsLocked = new Signal<bool>();
		private Signal<bool> _primaryStoreItemsLocked = new Signal<bool>();
		private Signal<List<StoreItem>> _cyclicStoreRefreshed = new Signal<List<StoreItem>>();
		private Signal<uint> _cyclicItemBought = new Signal<uint>();

		#region Accessors

		public Dictionary<uint, StoreItem> storeItems
		{
			get { return _storeItems; }
			set { _storeItems = value; }
		}

		public List<StoreItem> cyclicStoreItems
		{
			get { return _cyclicStoreItems; }
			set { _cyclicStoreItems = value; }
		}

		public CyclicStoreConfiguration cyclicStoreConfiguration
		{
			get { return _cyclicStoreConfiguration; }
			set { _cyclicStoreConfiguration = value; }
		}

		public int salesExpirationDelay
		{
			get { return _salesExpirationDelay; }
			set { _salesExpirationDelay = value; }
		}

		public Dictionary<InventoryUIMainState, bool> mainStateSales
		{
			get { return _mainStateSales; }
		}

		public Dictionary<InventoryUISubState, bool> subStateSales
		{
			get { return _subStateSales; }
		}

		public bool areStoreItemsLocked
		{
			get { return _areStoreItemsLocked; }
			set
			{
				_areStoreItemsLocked = value;
				_storeItemsLocked.Execute(value);
			}
		}

		public bool arePrimaryStoreItemsLocked
		{
			get { return _arePrimaryStoreItemsLocked; }
			set
			{
				_arePrimaryStoreItemsLocked = value;
				_primaryStoreItemsLocked.Execute(value);
			}
		}

		#endregion

		#region Signals

		public Signal<bool> initialized
		{
			get { return _initialized; }
		}

		public Signal<bool> storeItemsLocked
		{
			get { return _storeItemsLocked; }
		}

		public Signal<bool> primaryStoreItemsLocked
		{
			get { return _primaryStoreItemsLocked; }
		}

		public Signal<List<StoreItem>> cyclicStoreRefreshed
		{
			get { return _cyclicStoreRefreshed; }
		}

		public Signal<uint> cyclicItemBought
		{
			get { return _cyclicItemBought; }
		}

		#endregion

		public void EndSales()
		{
			foreach (StoreItem storeItem in _storeItems.Values)
			{
				storeItem.discount = 0;
			}
			foreach (InventoryUIMainState mainState in new List<InventoryUIMainState>(_mainStateSales.Keys))
			{
				_mainStateSales[mainState] = mainState == InventoryUIMainState.CYCLIC_SHOP_TAB;
			}
			foreach (InventoryUISubState subState in new List<InventoryUISubState>(_subStateSales.Keys))
			{
				_subStateSales[subState] = false;
			}
			_salesExpirationDelay = 0;
			_initialized.Execute(true);
		}

		public void ResetGameData()
		{
			_storeItems.Clear();
			_cyclicStoreItems.Clear();
			_cyclicStoreConfiguration = null;
			_salesExpirationDelay = 0;
			_mainStateSales.Clear();
			_subStateSales.Clear();
			_areStoreItemsLocked = false;
			state = ModelState.NOT_INITIALIZED;
		}

		public override void Destroy()
		{
			base.Destroy();
			_initialized.Dispose();
			_storeItemsLocked.Dispose();
			_primaryStoreItemsLocked.Dispose();
			_cyclicStoreRefreshed.Dispose();
			_cyclicItemBought.Dispose();
		}
	}
}
