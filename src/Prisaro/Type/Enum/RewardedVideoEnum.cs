/*
 * Rewarded video placements: DAILY_REWARD is 0 and SHOP is 1.
 */
namespace Prisaro.Type.Enum
{
    public enum RewardedVideoEnum
    {
        DAILY_REWARD = 0,
        SHOP
    }
}
