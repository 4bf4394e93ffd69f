/*
 * Two obstacle kinds, explicitly numbered BREAKABLE 0 and HARD 1.
 */
namespace Prisaro.Type.Enum
{
    public enum ObstacleType
    {
        BREAKABLE = 0,
        HARD = 1
    }
}
