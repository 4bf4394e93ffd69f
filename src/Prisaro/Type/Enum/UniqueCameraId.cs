/*
 * Camera identifiers numbered implicitly from MAIN at 0 to COMPETITION_MENU at 15, so inserting a
 * member renumbers every later one.
 */
namespace Prisaro.Type.Enum
{
    public enum UniqueCameraId
    {
        MAIN = 0,
        PHOTO,
        VISIBILITY,
        PADDOCK,
        GROOMING,
        STORE,
        GIFTBOX,
        CUSTOMIZATION,
        FIRST_CUSTOMIZATION,
        TRAINING,
        SELFIE,
        SCRATCH_TICKET,
        GIFT_FROM_INVENTORY,
        GIFT_FROM_STORE,
        ANIMATED_SEQUENCE,
        COMPETITION_MENU
    }
}
