using System.Collections.Generic;
using Avocadow.Type;
using Ownion.Event;
using Ownion.Service;
using OwnionLang.Model;
using Prisaro.Event;
using Prisaro.Model;
using Prisaro.Type;
using Prisaro.Type.Enum;
using Signal;
using UIManager;

namespace Prisaro.Service
{
	public class DuplicatedItemsService : AbstractService
	{
		private InventoryModel _inventoryModel;
		private GiftBoxModel _giftBoxModel;
		private LangModel _langModel;

		// One entry for each copy over the first
		private List<uint> _duplicatedItemIds = new List<uint>();
		private bool _isWorking;
		private bool _popupShown;
		private int _removedCount;

		private Signal<int> _allDuplicateItemsRemoved = new Signal<int>();
		private Signal<bool> _giftSelected = new Signal<bool>();

		#region Properties
		public int duplicatedItemCount
		{
			get { return _duplicatedItemIds.Count; }
		}

		public bool isWorking
		{
			get { return _isWorking; }
		}

		public Signal<int> allDuplicateItemsRemoved
		{
			get { return _allDuplicateItemsRemoved; }
		}

		public Signal<bool> giftSelected
		{
			get { return _giftSelected; }
		}
		#endregion

		public DuplicatedItemsService() : base()
		{
		}

		public override void Start()
		{
			_inventoryModel = GetModel<InventoryModel>();
			_giftBoxModel = GetModel<GiftBoxModel>();
			_langModel = GetModel<LangModel>();

			_inventoryModel.itemAdded.Bind(ItemAddedHandler);
			_inventoryModel.itemRemoved.Bind(ItemRemovedHandler);

			ChangeUpdateMode(ServiceUpdateMode.NEVER);
		}

		#region Public methods
		public void CheckDuplicatedItems()
		{
			_duplicatedItemIds.Clear();
			AddDuplicates(_inventoryModel.GetPlayerItemIdsByItemMainCategoryType(ItemMainCategoryType.HORSE_ITEM));
			AddDuplicates(_inventoryModel.GetPlayerItemIdsByItemMainCategoryType(ItemMainCategoryType.RIDER_ITEM));

			if (_duplicatedItemIds.Count > 0 && !_isWorking)
			{
				StartFlow();
			}
		}

		public void FinishChallengeRetry(int challengeId)
		{
			StartFlowWhenChallengePopupHidden();
		}

		public void FinishChallengeSuccessPopupClosed()
		{
			StartFlowWhenChallengePopupHidden();
		}

		public void TrophyPopUpExternalClose()
		{
			if (_isWorking && !_popupShown && _duplicatedItemIds.Count > 0)
			{
				ShowNextDuplicate();
			}
		}
		#endregion

		#region Private methods
		private void AddDuplicates(List<uint> itemIds)
		{
			for (int i = 0; i < itemIds.Count; i++)
			{
				for (int copy = 1; copy < _inventoryModel.GetItemQuantity(itemIds[i]); copy++)
				{
					_duplicatedItemIds.Add(itemIds[i]);
				}
			}
		}

		private bool IsUniqueItem(Item item)
		{
			return item.mainCategory == ItemMainCategoryType.HORSE_ITEM || item.mainCategory == ItemMainCategoryType.RIDER_ITEM;
		}

		private void ItemAddedHandler(Tuple<uint, SourceType> itemTuple)
		{
			Item item = _inventoryModel.GetItemById(itemTuple.v0);

			if (IsUniqueItem(item))
			{
				_duplicatedItemIds.RemoveAll(itemId => itemId == item.uniqueId);
				AddDuplicates(new List<uint> { item.uniqueId });
			}
		}

		private void ItemRemovedHandler(uint itemId)
		{
			if (!_duplicatedItemIds.Remove(itemId) || !_isWorking)
			{
				return;
			}

			_removedCount++;

			if (_duplicatedItemIds.Count == 0)
			{
				EndFlow();
			}
			else
			{
				_giftBoxModel.sendGiftReleased.Bind(GiftReleasedHandler);
			}
		}

		private void GiftReleasedHandler(bool released)
		{
			_giftBoxModel.sendGiftReleased.Unbind(GiftReleasedHandler);
			if (!_popupShown)
			{
				ShowNextDuplicate();
			}
		}

		private void StartFlowWhenChallengePopupHidden()
		{
			if (_duplicatedItemIds.Count > 0 && !_isWorking)
			{
				_isWorking = true;
				PopupManager.instance.popupHidden.Bind(ChallengePopupHiddenHandler);
			}
		}

		private void ChallengePopupHiddenHandler(int popupId)
		{
			if (popupId == (int)PopUpNames.FINISH_CHALLENGE_SUCCESS || popupId == (int)PopUpNames.FINISH_COMPETITION_FAILURE)
			{
				PopupManager.instance.popupHidden.Unbind(ChallengePopupHiddenHandler);
				StartFlow();
			}
		}

		private void StartFlow()
		{
			_isWorking = true;
			_removedCount = 0;
			Dispatcher.Dispatch(new MVCEvent<bool>(GetScoresEvent.SET_DUPLICATED_MODE, true));
			ShowNextDuplicate();
		}

		private void ShowNextDuplicate()
		{
			Item item = _inventoryModel.GetItemById(_duplicatedItemIds[0]);

			_giftBoxModel.itemToOffer = item;
			_giftBoxModel.isInDuplicatedItemFlow = true;

			_popupShown = true;
			AbstractPopupView popup = PopupManager.instance.PushView((int)PopUpNames.DUPLICATE_ITEM);
			popup.UpdateText("ItemName", _langModel.GetText(_langModel.LoadFileFromName(item.translationFile), item.localizedNameId));
			popup.validateSignal.Bind(GiveDuplicateHandler);
		}

		private void GiveDuplicateHandler(int popupId)
		{
			_popupShown = false;
			PopupManager.instance.PopView();
			_giftSelected.Execute(true);
		}

		private void EndFlow()
		{
			_isWorking = false;
			_giftBoxModel.isInDuplicatedItemFlow = false;
			Dispatcher.Dispatch(new MVCEvent<bool>(GetScoresEvent.SET_DUPLICATED_MODE, false));
			_allDuplicateItemsRemoved.Execute(_removedCount);
		}
		#endregion

		public override void Update()
		{
		}

		public override void Stop()
		{
		}

		public override void Destroy()
		{
			_inventoryModel.itemAdded.Unbind(ItemAddedHandler);
			_inventoryModel.itemRemoved.Unbind(ItemRemovedHandler);
			PopupManager.instance.popupHidden.Unbind(ChallengePopupHiddenHandler);
			_allDuplicateItemsRemoved.Dispose();
			_giftSelected.Dispose();
		}
	}
}
