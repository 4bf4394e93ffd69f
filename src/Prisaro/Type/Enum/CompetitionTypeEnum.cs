/*
 * Two competition kinds: TIME_ATTACK is 0 and OBSTACLES follows as 1.
 */
namespace Prisaro.Type.Enum
{
    public enum CompetitionTypeEnum
    {
        TIME_ATTACK = 0,
        OBSTACLES
    }
}
