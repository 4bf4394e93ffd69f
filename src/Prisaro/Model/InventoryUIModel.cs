/*
 * Holds the selected tab and sub-tab for three inventory-style screens (gift box, inventory,
 * store), plus shared UI constants: colors, state texts and lookup tables from tabs to item
 * categories. Each screen has its own main state, current sub state, a per-tab memory of the last
 * sub state, and two change signals. Setting a main state fires its main signal, then restores
 * that tab's remembered sub state through the sub-state setter, which records the value and fires
 * its own signal. The constructor must run before any setter, because it creates the signals and
 * fills every dictionary the setters index.
 */
using Signal;
using Ownion;
using Ownion.Model;
using Prisaro.Type;
using UnityEngine;
using System.Collections.Generic;
using Prisaro.Type.Enum;
using Prisaro.Helper;

namespace Prisaro.Model {
    public class InventoryUIModel: IModel{

        /// <summary>
        /// Assigns fields directly rather than through the property setters, so no signal fires
        /// during construction; the signals are created last, after all state is in place, which is
        /// safe only because nothing here calls a setter. All three screens start on RIDER_ITEM_TAB
        /// with sub state RIDER_HAIR, taken from DEFAULT_SUB_STATES.
        /// </summary>
        public InventoryUIModel() {
			_giftBoxMainState = DEFAULT_GIFTBOX_MAIN_STATE;
			_inventoryMainState = DEFAULT_INVENTORY_MAIN_STATE;
			_storeMainState = DEFAULT_STORE_MAIN_STATE;


			// Looks up the default main state's key in DEFAULT_SUB_STATES; a default main state
			// that is missing from that table would throw KeyNotFoundException here.
			_giftBoxSubState = DEFAULT_SUB_STATES[DEFAULT_GIFTBOX_MAIN_STATE];
			_inventorySubState = DEFAULT_SUB_STATES[DEFAULT_INVENTORY_MAIN_STATE];
			_storeSubState = DEFAULT_SUB_STATES[DEFAULT_STORE_MAIN_STATE];

			//Init Substates
			_giftBoxLastSubStates = new Dictionary<InventoryUIMainState, InventoryUISubState>{
				{ InventoryUIMainState.CONSUMABLE_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.CONSUMABLE_TAB]},
				{ InventoryUIMainState.CYCLIC_SHOP_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.CYCLIC_SHOP_TAB]},
				{ InventoryUIMainState.HORSE_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.HORSE_TAB]},
				{ InventoryUIMainState.HORSE_ITEM_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.HORSE_ITEM_TAB]},
				{ InventoryUIMainState.PACK_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.PACK_TAB]},
				{ InventoryUIMainState.RIDER_ITEM_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.RIDER_ITEM_TAB]},
			};


			_inventoryLastSubStates = new Dictionary<InventoryUIMainState, InventoryUISubState>{
				{ InventoryUIMainState.CONSUMABLE_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.CONSUMABLE_TAB]},
				{ InventoryUIMainState.CYCLIC_SHOP_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.CYCLIC_SHOP_TAB]},
				{ InventoryUIMainState.HORSE_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.HORSE_TAB]},
				{ InventoryUIMainState.HORSE_ITEM_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.HORSE_ITEM_TAB]},
				{ InventoryUIMainState.PACK_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.PACK_TAB]},
				{ InventoryUIMainState.RIDER_ITEM_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.RIDER_ITEM_TAB]},
			};

			_storeLastSubStates = new Dictionary<InventoryUIMainState, InventoryUISubState>{
				{ InventoryUIMainState.CONSUMABLE_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.CONSUMABLE_TAB]},
				{ InventoryUIMainState.CYCLIC_SHOP_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.CYCLIC_SHOP_TAB]},
				{ InventoryUIMainState.HORSE_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.HORSE_TAB]},
				{ InventoryUIMainState.HORSE_ITEM_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.HORSE_ITEM_TAB]},
				{ InventoryUIMainState.PACK_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.PACK_TAB]},
				{ InventoryUIMainState.RIDER_ITEM_TAB,  DEFAULT_SUB_STATES[InventoryUIMainState.RIDER_ITEM_TAB]},
			};
			
			// The three main-state signals carry the newly selected tab.
			_giftBoxMainStateChanged = new Signal<InventoryUIMainState>();
            _inventoryMainStateChanged = new Signal<InventoryUIMainState>();
            _storeMainStateChanged = new Signal<InventoryUIMainState>();

            // The three sub-state signals carry the newly selected sub-tab.
            _giftBoxSubStateChanged = new Signal<InventoryUISubState>();
            _inventorySubStateChanged = new Signal<InventoryUISubState>();
            _storeSubStateChanged = new Signal<InventoryUISubState>();

            // Created here but neither fired nor disposed in this class; other code reaches it
            // through colorVariantUpdated.
            _colorVariantUpdated = new Signal<IdentifierWrapper>();
        }

        /// <summary>
        /// Unity colors: the three-argument constructor leaves alpha at 1, so only DISABLED_COLOR
        /// is translucent (white at half alpha) against ENABLED_COLOR, which is opaque white.
        /// </summary>
        public static readonly Color DISABLED_COLOR = new Color(1, 1, 1, 0.5f);
        public static readonly Color ENABLED_COLOR = new Color(1, 1, 1, 1);
        public static readonly Color HARD_CURRENCY_TEXT_COLOR = new Color(0.17255f, 0.29413f, 0.0117f);
        public static readonly Color ITEM_STATE_DEFAULT_COLOR = new Color(0.61568f, 0.62352f, 0.7058f);
        public static readonly Color ITEM_STATE_NEW_COLOR = new Color(0.9098f, 0.69411f, 0.06275f);
        public static readonly Color ITEM_STATE_EQUIPED_COLOR = new Color(0.29019f, 0.72941f, 0f);
        public static readonly Color SELECTED_TAB_TEXT_COLOR = new Color(0.06275f, 0.098f, 0.3608f);
        public static readonly Color SOFT_CURRENCY_TEXT_COLOR = new Color(0.32941f, 0.09411f, 0.30588f);
        public static readonly Color REAL_CURRENCY_TEXT_COLOR = new Color(0.19607f, 0.19607f, 0.19607f);
        public static readonly Color TAB_TEXT_COLOR = Color.white;
        public static readonly Color GRAY = new Color(0.58823f, 0.58823f, 0.58823f);



        /// <summary>
        /// Label strings shown for an item's state, alongside the matching ITEM_STATE color values
        /// above.
        /// </summary>
        public static readonly string ITEM_STATE_DEFAULT_TEXT = "DEFAULT";
        public static readonly string ITEM_STATE_NEW_TEXT = "NEW";


        /// <summary>
        /// Sub-tabs offered under each main tab; tabs without sub-tabs map to null rather than an
        /// empty list, so callers must check for null before iterating.
        /// </summary>
        public static readonly Dictionary<InventoryUIMainState, List<InventoryUISubState>> SUBSTATES =
            new Dictionary<InventoryUIMainState, List<InventoryUISubState>> {
                { InventoryUIMainState.CONSUMABLE_TAB, null },
                { InventoryUIMainState.CYCLIC_SHOP_TAB, null },
                { InventoryUIMainState.HORSE_TAB, null },
                { InventoryUIMainState.HORSE_ITEM_TAB,
                    new List<InventoryUISubState>() {
                        InventoryUISubState.HORSE_SADDLE,
                        InventoryUISubState.HORSE_SADDLE_CLOTH,
                        InventoryUISubState.HORSE_REINS,
                        InventoryUISubState.HORSE_SOCKS,
                        InventoryUISubState.HORSE_COAT,
                        InventoryUISubState.HORSE_COAT_PATTERN,
                        InventoryUISubState.HORSE_LEGS_PATTERN,
                        InventoryUISubState.HORSE_MANE,
                        InventoryUISubState.HORSE_TAIL,
                    }
                },
                { InventoryUIMainState.PACK_TAB, null },
                { InventoryUIMainState.RIDER_ITEM_TAB,
                    new List<InventoryUISubState>() {
                        InventoryUISubState.RIDER_TORSO,
                        InventoryUISubState.RIDER_PANTS,
                        InventoryUISubState.RIDER_HAT,
                        InventoryUISubState.RIDER_BOOTS,
                        InventoryUISubState.RIDER_GLOVES,
                        InventoryUISubState.RIDER_HAIR,
                        InventoryUISubState.RIDER_FACE,
                    }
                },
            };


        /// <summary>
        /// Main item category for each tab; CYCLIC_SHOP_TAB and PACK_TAB both map to NONE.
        /// </summary>
        public static readonly Dictionary<InventoryUIMainState, ItemMainCategoryType> MAIN_CATEGORIES =
            new Dictionary<InventoryUIMainState, ItemMainCategoryType> {
                { InventoryUIMainState.CONSUMABLE_TAB, ItemMainCategoryType.CONSUMABLE },
                { InventoryUIMainState.CYCLIC_SHOP_TAB, ItemMainCategoryType.NONE },
                { InventoryUIMainState.HORSE_TAB, ItemMainCategoryType.HORSE },
                { InventoryUIMainState.HORSE_ITEM_TAB, ItemMainCategoryType.HORSE_ITEM },
                { InventoryUIMainState.PACK_TAB, ItemMainCategoryType.NONE },
                { InventoryUIMainState.RIDER_ITEM_TAB, ItemMainCategoryType.RIDER_ITEM }
            };

        /// <summary>
        /// Item sub-categories for each sub-tab, each list holding one entry;
        /// InventoryUISubState.NONE maps to ItemSubCategoryType.NONE, which covers the tabs whose
        /// default sub state is NONE. Being static readonly only fixes the reference, so any code
        /// can still change the entries for every instance.
        /// </summary>
        public static readonly Dictionary<InventoryUISubState, List<ItemSubCategoryType>> INVENTORY_ITEM_CATEGORIES =
            new Dictionary<InventoryUISubState, List<ItemSubCategoryType>> {
                { InventoryUISubState.NONE, new List<ItemSubCategoryType>(){ ItemSubCategoryType.NONE } },
                { InventoryUISubState.HORSE_COAT, new List<ItemSubCategoryType>(){ ItemSubCategoryType.PRIMARY_COAT } },
                { InventoryUISubState.HORSE_COAT_PATTERN, new List<ItemSubCategoryType>(){ ItemSubCategoryType.COAT_PATTERN } },
                { InventoryUISubState.HORSE_LEGS_PATTERN, new List<ItemSubCategoryType>(){ ItemSubCategoryType.LEGS_PATTERN } },
                { InventoryUISubState.HORSE_MANE, new List<ItemSubCategoryType>(){ ItemSubCategoryType.MANE } },
                { InventoryUISubState.HORSE_MASK, new List<ItemSubCategoryType>(){ ItemSubCategoryType.MASK } },
                { InventoryUISubState.HORSE_REINS, new List<ItemSubCategoryType>(){ ItemSubCategoryType.REINS } },
                { InventoryUISubState.HORSE_SADDLE, new List<ItemSubCategoryType>(){ ItemSubCategoryType.SADDLE } },
                { InventoryUISubState.HORSE_SADDLE_CLOTH, new List<ItemSubCategoryType>(){ ItemSubCategoryType.SADDLE_CLOTH } },
                { InventoryUISubState.HORSE_SOCKS, new List<ItemSubCategoryType>(){ ItemSubCategoryType.SOCKS } },
                { InventoryUISubState.HORSE_TAIL, new List<ItemSubCategoryType>(){ ItemSubCategoryType.TAIL } },
                { InventoryUISubState.RIDER_BOOTS, new List<ItemSubCategoryType>(){ ItemSubCategoryType.BOOTS } },
                { InventoryUISubState.RIDER_FACE, new List<ItemSubCategoryType>(){ ItemSubCategoryType.FACE } },
                { InventoryUISubState.RIDER_GLOVES, new List<ItemSubCategoryType>(){ ItemSubCategoryType.GLOVES } },
                { InventoryUISubState.RIDER_HAIR, new List<ItemSubCategoryType>(){ ItemSubCategoryType.HAIR_CUT } },
                { InventoryUISubState.RIDER_HAT, new List<ItemSubCategoryType>(){ ItemSubCategoryType.HAT } },
                { InventoryUISubState.RIDER_PANTS, new List<ItemSubCategoryType>(){ ItemSubCategoryType.PANT } },
                { InventoryUISubState.RIDER_TORSO, new List<ItemSubCategoryType>(){ ItemSubCategoryType.TORSO } }
            };

        /// <summary>
        /// Starting main tab for each screen; the constructor reads the first three.
        /// </summary>
        public static readonly InventoryUIMainState DEFAULT_GIFTBOX_MAIN_STATE = InventoryUIMainState.RIDER_ITEM_TAB;
        public static readonly InventoryUIMainState DEFAULT_INVENTORY_MAIN_STATE = InventoryUIMainState.RIDER_ITEM_TAB;
        public static readonly InventoryUIMainState DEFAULT_STORE_MAIN_STATE = InventoryUIMainState.RIDER_ITEM_TAB;
		public static readonly InventoryUIMainState DEFAULT_GIFT_FROM_STORE_MAIN_STATE = InventoryUIMainState.RIDER_ITEM_TAB;

        /// <summary>
        /// Starting sub-tab per main tab, used to seed the current sub states and all three memory
        /// tables; only HORSE_ITEM_TAB (HORSE_COAT) and RIDER_ITEM_TAB (RIDER_HAIR) start on a real
        /// sub-tab.
        /// </summary>
        public static readonly Dictionary<InventoryUIMainState, InventoryUISubState> DEFAULT_SUB_STATES =
            new Dictionary<InventoryUIMainState, InventoryUISubState> {
                { InventoryUIMainState.CONSUMABLE_TAB, InventoryUISubState.NONE },
                { InventoryUIMainState.CYCLIC_SHOP_TAB, InventoryUISubState.NONE },
                { InventoryUIMainState.HORSE_TAB, InventoryUISubState.NONE },
                { InventoryUIMainState.HORSE_ITEM_TAB, InventoryUISubState.HORSE_COAT },
                { InventoryUIMainState.PACK_TAB, InventoryUISubState.NONE },
                { InventoryUIMainState.RIDER_ITEM_TAB, InventoryUISubState.RIDER_HAIR },
            };

        private InventoryUIMainState _giftBoxMainState;
        private InventoryUIMainState _inventoryMainState;
        private InventoryUIMainState _storeMainState;

        private InventoryUISubState _giftBoxSubState;
        private InventoryUISubState _inventorySubState;
        private InventoryUISubState _storeSubState;

        /// <summary>
        /// Per screen, the sub-tab last chosen under each main tab; the sub-state setters write to
        /// it and the main-state setters read from it.
        /// </summary>
        private Dictionary<InventoryUIMainState, InventoryUISubState> _giftBoxLastSubStates;
        private Dictionary<InventoryUIMainState, InventoryUISubState> _inventoryLastSubStates;
        private Dictionary<InventoryUIMainState, InventoryUISubState> _storeLastSubStates;

        private Signal<InventoryUIMainState> _giftBoxMainStateChanged;
        private Signal<InventoryUIMainState> _inventoryMainStateChanged;
        private Signal<InventoryUIMainState> _storeMainStateChanged;

        private Signal<InventoryUISubState> _giftBoxSubStateChanged;
        private Signal<InventoryUISubState> _inventorySubStateChanged;
        private Signal<InventoryUISubState> _storeSubStateChanged;

        private Signal<IdentifierWrapper> _colorVariantUpdated;

        public Signal<InventoryUIMainState> giftBoxMainStateChanged {
            get { return _giftBoxMainStateChanged; }
        }
        
        public Signal<InventoryUIMainState> inventoryMainStateChanged {
            get { return _inventoryMainStateChanged; }
        }

        public Signal<InventoryUIMainState> storeMainStateChanged {
            get { return _storeMainStateChanged; }
        }

        public Signal<InventoryUISubState> giftBoxSubStateChanged {
            get { return _giftBoxSubStateChanged; }
        }

        public Signal<InventoryUISubState> inventorySubStateChanged {
            get { return _inventorySubStateChanged; }
        }

        public Signal<InventoryUISubState> storeSubStateChanged {
            get { return _storeSubStateChanged; }
        }

        public Signal<IdentifierWrapper> colorVariantUpdated {
            get { return _colorVariantUpdated; }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so a caller's writes change which sub-tab
        /// inventoryMainState restores when its tab is selected again.
        /// </summary>
        public Dictionary<InventoryUIMainState, InventoryUISubState> inventoryLastSubStates {
            get {
                return _inventoryLastSubStates;
            }
        }

        public Dictionary<InventoryUIMainState, InventoryUISubState> giftBoxLastSubStates {
            get {
                return _giftBoxLastSubStates;
            }
        }

        public Dictionary<InventoryUIMainState, InventoryUISubState> storeLastSubStates {
            get {
                return _storeLastSubStates;
            }
        }

        /// <summary>
        /// Ignores a value equal to the current one. Otherwise stores it, fires
        /// giftBoxMainStateChanged, then moves to the remembered sub-tab. Listeners of the main
        /// signal therefore still see the previous tab's sub state when they run.
        /// </summary>
        public InventoryUIMainState giftBoxMainState {
            get {
                return _giftBoxMainState;
            }
            set {
                if (_giftBoxMainState != value) {
                    _giftBoxMainState = value;
                    _giftBoxMainStateChanged.Execute(_giftBoxMainState);
                    // Goes through the property setter, not the field, so the sub signal fires
                    // only when the remembered sub-tab differs; for example, CONSUMABLE_TAB to
                    // PACK_TAB both remember NONE, so only the main signal fires.
                    giftBoxSubState = _giftBoxLastSubStates[_giftBoxMainState];
                }
            }
        }

        /// <summary>
        /// Skips equal values; otherwise saves the value under the current main tab before firing,
        /// so listeners that read giftBoxLastSubStates already see it. The value is stored even if
        /// it is not one of the SUBSTATES entries for that tab.
        /// </summary>
        public InventoryUISubState giftBoxSubState {
            get {
                return _giftBoxSubState;
            }
            set {
                if (_giftBoxSubState != value) {
                    _giftBoxSubState = value;
                    _giftBoxLastSubStates[_giftBoxMainState] = _giftBoxSubState;
                    _giftBoxSubStateChanged.Execute(_giftBoxSubState);
                }
            }
        }

        /// <summary>
        /// Example: from RIDER_ITEM_TAB with RIDER_HAIR to HORSE_ITEM_TAB, the main signal fires
        /// with HORSE_ITEM_TAB, then the remembered HORSE_COAT differs from RIDER_HAIR, so
        /// inventorySubState becomes HORSE_COAT and its signal fires. A tab missing from the memory
        /// table throws KeyNotFoundException after the main signal has fired and the field has
        /// already changed.
        /// </summary>
        public InventoryUIMainState inventoryMainState {
            get {
                return _inventoryMainState;
            }
            set {
                if (_inventoryMainState != value) {
                    _inventoryMainState = value;
                    _inventoryMainStateChanged.Execute(_inventoryMainState);
                    inventorySubState = _inventoryLastSubStates[_inventoryMainState];
                }
            }
        }

        /// <summary>
        /// Saves the choice under the current inventory main tab, so returning to that tab later
        /// restores it through the inventoryMainState setter.
        /// </summary>
        public InventoryUISubState inventorySubState {
            get {
                return _inventorySubState;
            }
            set {
                if (_inventorySubState != value) {
                    _inventorySubState = value;
                    _inventoryLastSubStates[_inventoryMainState] = _inventorySubState;
                    _inventorySubStateChanged.Execute(_inventorySubState);
                }
            }
        }

        /// <summary>
        /// Follows the same order as the gift box and inventory setters: store the tab, fire the
        /// main signal, then restore the remembered sub-tab through storeSubState.
        /// </summary>
        public InventoryUIMainState storeMainState {
            get {
                return _storeMainState;
            }
            set {
                if (_storeMainState != value) {
                    _storeMainState = value;
                    _storeMainStateChanged.Execute(_storeMainState);
                    storeSubState = _storeLastSubStates[_storeMainState];
                }
            }
        }

        /// <summary>
        /// Records the new sub-tab in _storeLastSubStates under the current store tab before firing
        /// storeSubStateChanged.
        /// </summary>
        public InventoryUISubState storeSubState {
            get {
                return _storeSubState;
            }
            set {
                if (_storeSubState != value) {
                    _storeSubState = value;
                    _storeLastSubStates[_storeMainState] = _storeSubState;
                    _storeSubStateChanged.Execute(_storeSubState);
                }
            }
        }

        #region IModel implementation

        /// <summary>
        /// Disposes the six state-change signals; colorVariantUpdated is left alone, and the state
        /// fields and memory tables are not touched.
        /// </summary>
        public void Destroy() {
            _giftBoxMainStateChanged.Dispose();
            _inventoryMainStateChanged.Dispose();
            _storeMainStateChanged.Dispose();
            _giftBoxSubStateChanged.Dispose();
            _inventorySubStateChanged.Dispose();
            _storeSubStateChanged.Dispose();
        }

        /// <summary>
        /// Disposes the same six signals as Destroy and does not restore any main state, sub state
        /// or memory table to its default.
        /// </summary>
        public void Reset() {
            _giftBoxMainStateChanged.Dispose();
            _inventoryMainStateChanged.Dispose();
            _storeMainStateChanged.Dispose();
            _giftBoxSubStateChanged.Dispose();
            _inventorySubStateChanged.Dispose();
            _storeSubStateChanged.Dispose();
        }

        #endregion
    }
}
