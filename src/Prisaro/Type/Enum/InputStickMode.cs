/*
 * Input stick modes numbered FREE 0, then VERTICAL 1 and HORIZONTAL 2.
 */
namespace Prisaro.Type.Enum
{
    public enum InputStickMode
    {
        FREE = 0,
        VERTICAL,
        HORIZONTAL,
    }
}
