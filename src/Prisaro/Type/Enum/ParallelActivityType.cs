/*
 * Parallel activity kinds given power-of-two values 1, 2, 4 and 8, one bit each.
 */
namespace Prisaro.Type.Enum
{
    public enum ParallelActivityType
    {
        CHALLENGE = 1,
        PANORAMA = 2,
        COMPETITION = 4,
        PERSONNALITY_STAMPS = 8,
    }
}
