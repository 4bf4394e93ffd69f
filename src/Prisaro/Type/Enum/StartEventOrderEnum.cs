namespace Prisaro.Type.Enum
{
    // This enum is required in order to make a specific scenario happen on the start of a game session for a given player (i.e. owner of a ServerAPIConnector instance)
    public enum StartEventOrderEnum
    {
        CHECK_DAILY_REWARD = 0, // Daily reward popup must always be shown first since it is closely related to a common popup window
        /// <summary>
        /// Values 1 to 5 follow declaration order, so moving a member changes its value.
        /// </summary>
        CHECK_RATING_POPUP,
        CHECK_SCRATCHTICKET_REWARD,
        CHECK_TIMED_PACK,
        CHECK_CROSS_REWARDS,
        CHECK_DUPLICATED_ITEMS
    }
}
