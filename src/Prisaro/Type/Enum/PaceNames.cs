/*
 * Paces run from IDLE at 0 to SPRINT at 5, and NONE comes last at 6.
 */
namespace Prisaro.Type.Enum
{
    public enum PaceNames
    {
        IDLE = 0,
        WALK,
        TROT,
        GALLOP,
        FAST_GALLOP,
        SPRINT,
        NONE
    }
}
