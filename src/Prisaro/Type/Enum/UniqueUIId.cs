/*
 * Tutorial UI identifiers, numbered 0 to 2 in declaration order.
 */
namespace Prisaro.Type.Enum
{
    public enum UniqueUIId
    {
        TUTORIAL_INFO = 0,
        TUTORIAL_ARROW,
        TUTORIAL_HALO
    }
}
