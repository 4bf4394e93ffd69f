/*
 * Facebook connection sources, with NONE as the zero default value.
 */
namespace Prisaro.Type.Enum
{
    public enum FacebookConnectionType
    {
        NONE = 0,
        CONNECT_BUTTON,
        SHARE_BUTTON
    }
}
