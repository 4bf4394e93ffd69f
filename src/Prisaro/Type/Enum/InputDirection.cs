/*
 * Four input directions plus NONE, which is the zero default.
 */
namespace Prisaro.Type.Enum
{
    public enum InputDirection
    {
        NONE = 0,

        UP,
        DOWN,
        LEFT,
        RIGHT
    }
}
