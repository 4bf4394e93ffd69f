/*
 * Ranks competition tiers from ROOKIE at 0 to LEGENDARY at 3, in declaration order.
 */
namespace Prisaro.Type.Enum
{
    public enum CompetitionDifficultyEnum
    {
        ROOKIE = 0,
        INTERMEDIATE,
        PRO,
        LEGENDARY
    }
}
