/*
 * Preview modes, numbered from NONE at 0 to PLAYER at 6.
 */
namespace Prisaro.Type.Enum
{
    public enum PreviewEnum
    {
        NONE = 0,

        BUYABLE_HORSE,
        CONSUMABLE,
        HORSE_AND_RIDER,
        HORSE_ONLY,
        RIDER_ONLY,
        PLAYER
    }
}
