/*
 * Zero-based daily reward days, so DAY_1 is 0 and DAY_7 is 6.
 */
namespace Prisaro.Type.Enum
{
    public enum DailyRewardDayEnum
    {
        DAY_1 = 0,
        DAY_2,
        DAY_3,
        DAY_4,
        DAY_5,
        DAY_6,
        DAY_7
    }
}
