/*
 * Ranks challenge difficulty from VERY_EASY at 0 to VERY_DIFFICULT at 4, numbered implicitly.
 */
namespace Prisaro.Type.Enum
{
    public enum ChallengeDifficultyEnum
    {
        VERY_EASY = 0,
        EASY,
        MEDIUM,
        DIFFICULT,
        VERY_DIFFICULT
    }
}
