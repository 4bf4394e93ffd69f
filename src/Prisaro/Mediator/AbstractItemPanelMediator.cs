/*
 * Base for a paged panel of item UIs. Initialize builds a fixed pool of _itemMaxCount item UI
 * objects. SetSortedItems supplies the item list and rebuilds the page toggles, and RefreshItemUIs
 * fills the pool from the current page. When there is more than one page, horizontal swipes inside
 * a registered input zone move between pages. Subclasses give the application state the panel
 * belongs to, set up each item UI and attach or remove its listeners; selection lives in the item
 * UIs and is reported through InventoryEvent dispatches.
 */
using Ownion.Event;
using System;
using System.Collections.Generic;
using Ownion.Mediator;
using Prisaro.Service;
using Prisaro.Model;
using Prisaro.Event;
using UIManager.InputSystem;
using UnityEngine.UI;
using UIManager.Shape;
using Prisaro.Type;
using UIManager;
using Prisaro.View;
using OwnionLang.Model;
using Prisaro.Interface;
using UnityEngine;
using Prisaro.Helper;
using System.Linq;
using Prisaro.Type.Enum;

namespace Prisaro.Mediator
{
    public abstract class AbstractItemPanelMediator : AbstractMediator
    {
        /// <summary>
        /// Minimum horizontal drag, in input position units, before a release counts as a page
        /// swipe.
        /// </summary>
        private static readonly int SWIPE_THRESHOLD = 50;

        private static readonly string ITEM_UI_NAME = "ItemUI_";
        private static readonly string PAGE_NAME = "Page_";

        /// <summary>
        /// Both the size of the item UI pool and the number of items per page.
        /// </summary>
        [SerializeField]
        private int _itemMaxCount;
        [SerializeField]
        protected GameObject _itemPrefabGO;
        [SerializeField]
        protected GameObject _pagePrefabGO;
        [SerializeField]
        protected GameObject _itemRootGO;
        [SerializeField]
        protected GameObject _pageRootGO;

        protected LoadAssetService _loadAssetService;

        protected ApplicationModel _applicationModel;
        protected LangModel _langModel;
        protected IHorseModel _horsesModel;
        private InputModel _inputModel;
        protected InventoryModel _inventoryModel;
        protected UserModel _userModel;

        protected ToggleGroup _toggleGroup;
        protected List<Toggle> _toggles = new List<Toggle>();

        /// <summary>
        /// Pool created once in Initialize; slot j always shows the j-th item of the current page.
        /// </summary>
        protected List<ItemUIBase> _itemUIs = new List<ItemUIBase>();
        /// <summary>
        /// Unique ids of the items shown on the current page, rebuilt on every refresh.
        /// </summary>
        protected List<uint> _visibleItemIds = new List<uint>();

        /// <summary>
        /// Set at the end of ModelsReady; OnEnable refreshes only after that.
        /// </summary>
        protected bool _modelsAreReady;
        protected int _inputZoneId = -1;
        /// <summary>
        /// True while the application state equals the panel's own state from GetApplicationState.
        /// </summary>
        protected bool _isActive;

        /// <summary>
        /// Items kept by reference from SetSortedItems; paging and refresh read from this list.
        /// </summary>
        private List<Item> _sortedItems = new List<Item>();
        private float _pressed;
        private float _deltaX;
        /// <summary>
        /// Zero-based index of the page shown, reset to 0 whenever pagination is rebuilt.
        /// </summary>
        private int _pageIdx;

        public override void Initialize()
        {
            _toggleGroup = _pageRootGO.GetComponent<ToggleGroup>();
            // A visiting paddock model takes the place of the player's horse model when it exists;
            // both are used only through IHorseModel.
            if (ModelExists<VisitingPaddockModel>())
            {
                _horsesModel = WaitModel<VisitingPaddockModel>();
            }
            else
            {
                _horsesModel = WaitModel<HorsesModel>();
            }
            _applicationModel = GetModel<ApplicationModel>();
            _inputModel = GetModel<InputModel>();
            _inventoryModel = WaitModel<InventoryModel>();
            _langModel = WaitModel<LangModel>();
            _userModel = WaitModel<UserModel>();
            _loadAssetService = GetService<LoadAssetService>();

            GameObject go = null;
            for (int i = 0; i < _itemMaxCount; i++)
            {
                go = GameObject.Instantiate(_itemPrefabGO);
                go.name = ITEM_UI_NAME + i.ToString();
                go.transform.SetParent(_itemRootGO.transform);
                go.transform.localScale = Vector3.one;
                // Every item prefab must carry an ItemUIBase, because the pool holds those
                // components.
                _itemUIs.Add(go.GetComponent<ItemUIBase>());
            }
        }

        public override void Destroy()
        {
            if (_applicationModel != null)
            {
                if (_applicationModel.applicationStateChanged.HasCallback(OnApplicationStateChanged))
                {
                    _applicationModel.applicationStateChanged.Unbind(OnApplicationStateChanged);
                }
            }

            if(_horsesModel != null)
            {
                _horsesModel.UnbindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            }

            if (_userModel != null)
            {
                if (_userModel.genderChanged.HasCallback(OnGenderChanged))
                {
                    _userModel.genderChanged.Unbind(OnGenderChanged);
                }
            }

            // The input zone is looked up and unbound before deletion, since it may not exist if
            // ModelsReady never ran.
            InputZone zone = InputEngine.instance.GetInputZone(_inputZoneId);

            if (zone != null)
            {
                zone.inputPressed.Unbind(InputPressedHandler);
                zone.inputMoved.Unbind(InputMovedHandler);
                zone.inputReleased.Unbind(InputReleasedHandler);
            }

            InputEngine.instance.DeleteInputZone(_inputZoneId);
        }

        public override void ModelsReady()
        {
            // A fresh zone id is taken on each ModelsReady, and the zone is registered with the
            // engine and the input model under the store slot.
            _inputZoneId = InputZoneIdProvider.GetNextInputZoneId();
            InputZone zone = RegisterInputZone();
            _inputModel.RegisterInputZone(InputZoneEnum.STORE, _inputZoneId);

            zone.inputPressed.Bind(InputPressedHandler);
            zone.inputMoved.Bind(InputMovedHandler);
            zone.inputReleased.Bind(InputReleasedHandler);

            _applicationModel.applicationStateChanged.Bind(OnApplicationStateChanged);
            // Called once by hand so _isActive matches the current state before any change is
            // signalled.
            OnApplicationStateChanged(_applicationModel.applicationState);

            _horsesModel.BindPaddockHorseChangedCallback(OnCurrentPaddockHorseChanged);
            _userModel.genderChanged.Bind(OnGenderChanged);

            _modelsAreReady = true;
        }

        /// <summary>
        /// Acts only on transitions. Entering the panel's state sets the flag; leaving it clears
        /// the flag and unselects all items, which also dispatches a preview clean-up.
        /// </summary>
        private void OnApplicationStateChanged(ApplicationState state)
        {
            if (!_isActive && state == GetApplicationState())
            {
                _isActive = true;
            }
            else if(_isActive && state != GetApplicationState())
            {
                _isActive = false;
                OnUnselectAllItems();
            }
        }

        public void SetSortedItems(List<Item> sortedItems)
        {
            // Pagination is rebuilt, and the page reset to 0, before the refresh reads _pageIdx.
            _sortedItems = sortedItems;
            InitializePagination();
            RefreshItemUIs();
        }

        protected virtual InputZone RegisterInputZone()
        {
            // The zone covers the right 60% of the screen width, from the bottom up to 75% of the
            // height; for example, on 1920x1080 it spans x 768 to 1920 and a height of 810.
            return InputEngine.instance.RegisterInputZone(_inputZoneId, new RectShape(new Rect(Screen.width * 0.4f, 0, Screen.width * 0.6f, Screen.height * 0.75f)), 6, false, 0);
        }

        protected virtual void OnEnable()
        {
            if (_modelsAreReady)
            {
                // Swiping comes back only when the items need more than one page; for example, 7
                // items with 6 slots.
                if (_sortedItems.Count > _itemMaxCount)
                {
                    EnableSwipeZone(true);
                }
                RefreshItemUIs();
            }
        }

        protected virtual void OnDisable()
        {
            EnableSwipeZone(false);
        }

        protected abstract void InitializeItemUI(Item Item, ItemUIBase itemUI);
        protected abstract void AddListeners(Item Item, ItemUIBase itemUI);
        protected abstract void RemoveListeners(ItemUIBase itemUI);

        /// <summary>
        /// Rounds up so a partial page counts; for example, 13 items with 6 per page gives 13/6 =
        /// 2.17, so 3 pages.
        /// </summary>
        private int GetPageCount()
        {
            return _sortedItems == null ? 0 : Mathf.CeilToInt(_sortedItems.Count / (float)_itemMaxCount);
        }

        private void InitializePagination()
        {
            // Old page toggles are unregistered and destroyed. GameObject.Destroy is deferred to
            // the end of the frame, so childCount and GetChild(i) stay valid during this loop.
            if (_pageRootGO.transform.childCount > 0)
            {
                Toggle toggle = null;
                for (int i = 0; i < _pageRootGO.transform.childCount; i++)
                {
                    toggle = _pageRootGO.transform.GetChild(i).GetComponent<Toggle>();
                    _toggleGroup.UnregisterToggle(toggle);
                    GameObject.Destroy(toggle.gameObject);
                    toggle = null;
                }
                _toggles.Clear();
            }

            int pageCount = GetPageCount();
            // A single page gets no toggles and no swipe zone, so OnPageChanged never indexes an
            // empty toggle list.
            if(pageCount > 1)
            {
                GameObject pageUI = null;
                Toggle toggle = null;
                //Initialize new pages
                for (int i = 0; i < pageCount; i++)
                {
                    pageUI = GameObject.Instantiate(_pagePrefabGO);
                    pageUI.name = PAGE_NAME + i.ToString();
                    pageUI.transform.SetParent(_pageRootGO.transform);
                    pageUI.transform.localScale = Vector3.one;

                    toggle = pageUI.GetComponent<Toggle>();
                    toggle.group = _toggleGroup;
                    _toggleGroup.RegisterToggle(toggle);
                    _toggles.Add(toggle);
                }

                // The first page's toggle is switched on, and the group notified so the other
                // toggles switch off.
                _toggles[0].isOn = true;
                _toggleGroup.NotifyToggleOn(_toggles[0]);

                EnableSwipeZone(true);
            }
            else
            {
                EnableSwipeZone(false);
            }
            _pageIdx = 0;
        }

        /// <summary>
        /// itemPanelActiveZoneIds is shared across panels. Enabling is skipped when the id is
        /// already listed, so itemPanelZoneAdded fires once per enable. Disabling always switches
        /// off the engine zone.
        /// </summary>
        private void EnableSwipeZone(bool enabled)
        {
            if (enabled)
            {
                if (!_inputModel.itemPanelActiveZoneIds.Contains(_inputZoneId))
                {
                    InputEngine.instance.EnableInputZone(_inputZoneId);
                    _inputModel.itemPanelActiveZoneIds.Add(_inputZoneId);
                    _inputModel.itemPanelZoneAdded.Execute(_inputZoneId);
                }
            }
            else
            {
                InputEngine.instance.DisableInputZone(_inputZoneId);

                if (_inputModel.itemPanelActiveZoneIds.Contains(_inputZoneId))
                {
                    _inputModel.itemPanelActiveZoneIds.Remove(_inputZoneId);
                }
            }
        }

        private void InputPressedHandler(Vector2 position)
        {
            _pressed = position.x;
        }

        private void InputMovedHandler(Vector2 newPosition)
        {
            // Tracks the horizontal distance from the press point; only the last move before
            // release counts.
            _deltaX = newPosition.x - _pressed;
        }

        /// <summary>
        /// A drag to the left past the threshold goes to the next page, and to the right goes to
        /// the previous one. For example, press at 500 and last move at 420 gives -80, the next
        /// page. The delta is reset so a later tap without movement does not reuse it.
        /// </summary>
        private void InputReleasedHandler(bool a)
        {
            if (_deltaX < -SWIPE_THRESHOLD)
            {
                OnPageChanged(_pageIdx + 1);
            }
            else if (_deltaX > SWIPE_THRESHOLD)
            {
                OnPageChanged(_pageIdx - 1);
            }

            _deltaX = 0;
        }


        private void OnPageChanged(int pageIdx)
        {
            // Same-page or out-of-range requests are ignored, so swiping past the first or last
            // page does nothing.
            if(_pageIdx != pageIdx && pageIdx >= 0 && pageIdx < GetPageCount())
            {
                _pageIdx = pageIdx;
                _toggles[_pageIdx].isOn = true;
                _toggleGroup.NotifyToggleOn(_toggles[_pageIdx]);
                RefreshItemUIs();
            }
        }

        private void OnCurrentPaddockHorseChanged(Horse currentPaddockHorse)
        {
            // Selection is cleared by dispatching an empty IdentifierWrapper for this panel's
            // state, then the UIs are unselected.
            Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.SELECT_ITEM, GetApplicationState(), new IdentifierWrapper(), false));
            OnUnselectAllItems();
        }

        protected abstract ApplicationState GetApplicationState();

        private void OnGenderChanged(int genderId)
        {
            RefreshItemUIs();
        }

        /// <summary>
        /// The page's first item is _pageIdx * _itemMaxCount. For example, 13 items, 6 slots, page
        /// 2: firstItemIdx 12, itemCount min(1, 6) = 1, so slot 0 shows item 12 and slots 1 to 5
        /// are hidden. Listeners are removed from every slot first, so hidden slots keep none.
        /// </summary>
        protected void RefreshItemUIs()
        {
            _visibleItemIds.Clear();
            int firstItemIdx = _pageIdx * _itemMaxCount;
            int itemCount = Mathf.Min((_sortedItems == null ? 0 : _sortedItems.Count - firstItemIdx), _itemUIs.Count);
            for (int i = firstItemIdx, j = 0; i < firstItemIdx + _itemUIs.Count; i++, j++)
            {
                RemoveListeners(_itemUIs[j]);
                if (j < itemCount)
                {
                    _itemUIs[j].gameObject.SetActive(true);
                    // A slot is selected only when the inventory holds a valid selection whose id
                    // matches this item.
                    _itemUIs[j].isSelected = _inventoryModel.selectedItemIdWrapper.isValid && _inventoryModel.selectedItemIdWrapper.id == _sortedItems[i].uniqueId;
                    _itemUIs[j].itemName = _langModel.GetText(_langModel.LoadFileFromName(_sortedItems[i].translationFile), _sortedItems[i].localizedNameId);

                    //Release the old asset
                    if (!string.IsNullOrEmpty(_itemUIs[j].itemThumbnailName))
                    {
                        _loadAssetService.DoneWith(_itemUIs[j].itemThumbnailName);
                        _itemUIs[j].itemThumbnail = null;
                    }
                    // genderId indexes thumbnailNames, so each item needs a thumbnail name for
                    // every gender id in use.
                    _itemUIs[j].itemThumbnailName = _sortedItems[i].thumbnailNames[_userModel.genderId];
                    _itemUIs[j].itemThumbnail = _loadAssetService.LoadSpriteAsset(_itemUIs[j].itemThumbnailName);

                    InitializeItemUI(_sortedItems[i], _itemUIs[j]);

                    AddListeners(_sortedItems[i], _itemUIs[j]);
                    _visibleItemIds.Add(_sortedItems[i].uniqueId);
                }
                else
                {
                    _itemUIs[j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Exactly one pooled UI, the one passed in, ends up marked selected, and the selection is
        /// dispatched for this panel's state.
        /// </summary>
        protected void OnSelectItem(IdentifierWrapper itemIdWrapper, ItemUIBase itemUI, bool force = false)
        {
            for (int i = 0; i < _itemUIs.Count; i++)
            {
                _itemUIs[i].isSelected = (_itemUIs[i] == itemUI);
            }

            Dispatcher.Dispatch(new InventoryEvent(InventoryEvent.SELECT_ITEM, GetApplicationState(), itemIdWrapper, force));
        }

        /// <summary>
        /// Clears the marks locally and asks for previews of this panel's state to be cleaned.
        /// </summary>
        protected void OnUnselectAllItems()
        {
            for (int i = 0; i < _itemUIs.Count; i++)
            {
                _itemUIs[i].isSelected = false;
            }

            Dispatcher.Dispatch(new PreviewEvent(PreviewEvent.CLEAN_PREVIEWED_ITEMS, GetApplicationState(), true));
        }
    }
}
