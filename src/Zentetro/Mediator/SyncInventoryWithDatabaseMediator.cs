/*
 * Detects whether the rider's and the paddock horses' equipped items changed during customization,
 * and asks for a database update only for owners whose equipment differs. On entering
 * CUSTOMIZATION it snapshots the equipped item ids of the rider and of every paddock horse. Later
 * it compares the current ids with that snapshot when the player leaves the rider or horse tab,
 * switches the paddock horse, or leaves customization. For each owner that changed it dispatches
 * an inventory update event and replaces that owner's snapshot. ModelsReady records the starting
 * horse and tab before binding, so the handlers know what was being edited.
 */
using System.Collections.Generic;
using Prisaro.Model;
using Ownion.Event;
using Ownion.Mediator;
using Prisaro.Interface;
using Prisaro.Type;
using Prisaro.Helper;
using Prisaro.Type.Enum;
using Ownion;
using Prisaro.Event;
using Ownion.Model;

namespace Zentetro.Mediator
{
    public class SyncInventoryWithDatabaseMediator : AbstractMediator
    {
        #region Models

        private ApplicationModel _applicationModel;
        private IHorseModel _horsesModel;
        private InventoryModel _inventoryModel;
        private InventoryUIModel _inventoryUIModel;
        #endregion

        /// <summary>
        /// True between entering and leaving CUSTOMIZATION, which is the span during which the
        /// snapshot is valid.
        /// </summary>
        private bool _isActive;
        private Dictionary<uint, List<uint>> _customizations = new Dictionary<uint, List<uint>>();

        /// <summary>
        /// The tab being edited, which the next tab change uses to decide whose inventory to check.
        /// </summary>
        private InventoryUIMainState _lastMainState = InventoryUIMainState.RIDER_ITEM_TAB;
        /// <summary>
        /// Id of the horse being edited, so a horse switch can check the horse that was left.
        /// </summary>
        private IdentifierWrapper _lastHorseIdWrapper = new IdentifierWrapper();

        public override void Initialize()
        {   
            _applicationModel = GetModel<ApplicationModel>();
            _inventoryModel = WaitModel<InventoryModel>();
            _inventoryUIModel = GetModel<InventoryUIModel>();
            if (ModelExists<VisitingPaddockModel>())
            {
                _horsesModel = WaitModel<VisitingPaddockModel>();
            }
            else
            {
                _horsesModel = WaitModel<HorsesModel>();
            }
        }

        public override void Destroy()
        {
            if (_applicationModel != null && _applicationModel.applicationStateChanged.HasCallback(OnApplicationStateChanged))
            {
                _applicationModel.applicationStateChanged.Unbind(OnApplicationStateChanged);
            }
            
            if (_horsesModel != null)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            }
            if (_inventoryUIModel != null && _inventoryUIModel.inventoryMainStateChanged.HasCallback(OnInventoryMainStateChanged))
            {
                _inventoryUIModel.inventoryMainStateChanged.Unbind(OnInventoryMainStateChanged);
            }
        }

        public override void ModelsReady ()
        {
            _lastHorseIdWrapper.id = _horsesModel.GetCurrentPaddockHorse().id;
            _lastHorseIdWrapper.isValid = true;
            _lastMainState = _inventoryUIModel.inventoryMainState;
            _inventoryUIModel.inventoryMainStateChanged.Bind(OnInventoryMainStateChanged);
            _applicationModel.applicationStateChanged.Bind(OnApplicationStateChanged);
            
            // Applies the current state at once, so starting inside customization still takes the
            // snapshot.
            OnApplicationStateChanged(_applicationModel.applicationState);
        }

        private void OnApplicationStateChanged(ApplicationState state)
        {
            if (!_isActive && state == ApplicationState.CUSTOMIZATION)
            {
                // Clearing first keeps Add from meeting keys from an earlier customization
                // session.
                _customizations.Clear();

                _customizations.Add(InventoryModel.RIDER_OWNER_ID, _inventoryModel.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID));

                List<Horse> horses = _horsesModel.GetPaddockHorses();
                for (int i = 0; i < horses.Count; ++i)
                {
                    _customizations.Add(horses[i].id, _inventoryModel.GetEquippedItemIds(horses[i].id));
                }

                _isActive = true;

                // Horse switches are tracked only while customization is active, and the binding
                // is removed on leaving.
                _horsesModel.BindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            }
            else if (_isActive && state != ApplicationState.CUSTOMIZATION)
            {
                // Leaving customization checks the rider and every paddock horse against their
                // snapshots.
                CheckRiderInventory();

                List<Horse> horses = _horsesModel.GetPaddockHorses();
                for (int i = 0; i < horses.Count; ++i)
                {
                    CheckHorseInventory(horses[i].id);
                }

                _isActive = false;

                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);

            }
        }

        private void OnCurrentPaddockHorseChanged(Horse horse)
        {
            // Checks the horse being left before recording the new one.
            CheckHorseInventory(_lastHorseIdWrapper.id);
            _lastHorseIdWrapper.id = horse.id;
        }

        private void OnInventoryMainStateChanged(InventoryUIMainState mainState)
        {
            // Only the owner of the tab being left is checked; other tabs have nothing to compare.
            if (_lastMainState == InventoryUIMainState.RIDER_ITEM_TAB)
                CheckRiderInventory();
            else if (_lastMainState == InventoryUIMainState.HORSE_ITEM_TAB)
                CheckHorseInventory(_lastHorseIdWrapper.id);

            // Remembers the tab now shown for the next change.
            _lastMainState = _inventoryUIModel.inventoryMainState;
        }

		private void CheckRiderInventory()
		{
			List<uint> before = _customizations[InventoryModel.RIDER_OWNER_ID];
			List<uint> after = _inventoryModel.GetEquippedItemIds(InventoryModel.RIDER_OWNER_ID);
			// The lists count as equal when they have the same length and each current id appears
			// in the snapshot, so order is ignored. For example, [3, 5] against [5, 3] dispatches
			// nothing, while [3, 5] against [3, 7] dispatches.
			bool isEquivalent = before.Count == after.Count;
			for (int i = 0; i < after.Count; ++i)
			{
				if (before.IndexOf(after[i]) == -1)
				{
					isEquivalent = false;
					break;
				}
			}

			if (!isEquivalent)
			{
				Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.UPDATE_RIDER_INVENTORY_DATABASE));
				// Replacing the snapshot keeps the same change from being dispatched again at the
				// next check.
				_customizations[InventoryModel.RIDER_OWNER_ID] = after;
			}
		}

		private void CheckHorseInventory(uint horseId)
		{
			// horseId must be one of the keys taken when customization began, because the
			// dictionary indexer throws for any other id.
			List<uint> before = _customizations[horseId];
			List<uint> after = _inventoryModel.GetEquippedItemIds(horseId);
			bool isEquivalent = before.Count == after.Count;
			for (int i = 0; i < after.Count; ++i)
			{
				if (before.IndexOf(after[i]) == -1)
				{
					isEquivalent = false;
					break;
				}
			}

			if (!isEquivalent)
			{
				// Uses the same comparison as the rider check, with the horse id carried in the
				// event.
				Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.UPDATE_HORSE_INVENTORY_DATABASE, horseId));
				_customizations[horseId] = after;
			}
		}
	}
}
