namespace Prisaro.Type
{
	/// <summary>
	/// The item kinds that an inventory or store tab filters on.
	/// </summary>
	public enum InventoryUISubState
	{
		NONE,
		ALL,
		SUBSTATE_ALL,
		HORSE_COAT,
		HORSE_COAT_PATTERN,
		HORSE_LEGS_PATTERN,
		HORSE_MANE,
		HORSE_MASK,
		HORSE_REINS,
		HORSE_SADDLE,
		HORSE_SADDLE_CLOTH,
		HORSE_SOCKS,
		HORSE_TAIL,
		RIDER_BOOTS,
		RIDER_FACE,
		RIDER_GLOVES,
		RIDER_HAIR,
		RIDER_HAT,
		RIDER_PANTS,
		RIDER_TORSO
	}
}
