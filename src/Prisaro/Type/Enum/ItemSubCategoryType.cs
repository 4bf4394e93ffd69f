/*
 * Item sub-categories numbered implicitly from NONE at 0, so BOOTS through TORSO run 1 to 21 and
 * the three color entries take 22 to 24.
 */
namespace Prisaro.Type.Enum
{
    public enum ItemSubCategoryType
    {
        NONE = 0,

        BOOTS,
        COAT_PATTERN,
        FACE,
        GLOVES,
        HAIR_COLOR,
        HAIR_CUT,
        HAT,
        LEGS_PATTERN,
        MANE,
        MASK,
        PANT,
        PRIMARY_COAT,
        REINS,
        SADDLE,
        SADDLE_CLOTH,
        SECONDARY_COAT,
        SKIN,
        SOCKS,
        TAIL,
        TERTIARY_COAT,
        TORSO,

        // Color
        HAT_COLOR,
        MANE_COLOR,
        TAIL_COLOR
    }
}
