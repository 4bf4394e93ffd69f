/*
 * Top-level item categories, with NONE as the zero default value.
 */
namespace Prisaro.Type.Enum
{
    public enum ItemMainCategoryType
    {
        NONE = 0,

        CONSUMABLE,
        HORSE,
        HORSE_ITEM,
        RIDER_ITEM,
        TREASURE
    }
}
