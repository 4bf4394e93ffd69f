/*
 * The three horse stats, explicitly numbered JUMP 0, SPEED 1 and STAMINA 2.
 */
namespace Prisaro.Type.Enum
{
    public enum HorseStatEnum
    {
        JUMP = 0,
        SPEED = 1,
        STAMINA = 2
    }
}
