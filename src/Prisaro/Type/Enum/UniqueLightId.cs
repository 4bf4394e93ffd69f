/*
 * Light identifiers: MAIN at 0, then five customization lights numbered 1 to 5.
 */
namespace Prisaro.Type.Enum
{
    public enum UniqueLightId
    {
        MAIN = 0,

        COAST_CUSTOMIZATION,
        PLAIN_CUSTOMIZATION,
        CANYON_CUSTOMIZATION,
        FOREST_CUSTOMIZATION,
        MOUNTAIN_CUSTOMIZATION
    }
}
