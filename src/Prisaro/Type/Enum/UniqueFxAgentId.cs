/*
 * Effect agent identifiers, with NONE as the zero default value.
 */
namespace Prisaro.Type.Enum
{
    public enum UniqueFxAgentId
    {
        NONE = 0,
        PLAYER_AVATAR_AGENT
    }
}
