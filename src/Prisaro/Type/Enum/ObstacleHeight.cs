/*
 * Obstacle heights, explicitly numbered SMALL 0, MEDIUM 1 and HIGH 2.
 */
namespace Prisaro.Type.Enum
{
    public enum ObstacleHeight
    {
        SMALL = 0, 
        MEDIUM = 1,
        HIGH = 2
    }
}
