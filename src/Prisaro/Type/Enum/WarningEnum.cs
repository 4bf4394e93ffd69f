/*
 * Warning kinds, with NONE as the zero default value.
 */
namespace Prisaro.Type.Enum
{
    public enum WarningEnum
    {
        NONE = 0,
        NOT_ENOUGH_CURRENCY,
        ITEM_ALREADY_ONWED
    }
}
