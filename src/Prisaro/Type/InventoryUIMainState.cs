namespace Prisaro.Type
{
	public enum InventoryUIMainState
	{
		HORSE_TAB,
		HORSE_ITEM_TAB,
		RIDER_ITEM_TAB,
		CONSUMABLE_TAB,
		PACK_TAB,
		CYCLIC_SHOP_TAB
	}
}
