/*
 * Button identifiers numbered implicitly from GRAB at 0 to TUTO_SHOP_FREE at 9.
 */
namespace Prisaro.Type.Enum
{
    public enum UniqueButtonId
    {
        GRAB = 0,
        TALK,
        USE,
        PHOTO,
        JUMP,
        JUMP_TUTO,
        FOLLOW,
        TUTO_SCRATCH_FREE,
        TUTO_TRAINING_FREE,
        TUTO_SHOP_FREE
    }
}
