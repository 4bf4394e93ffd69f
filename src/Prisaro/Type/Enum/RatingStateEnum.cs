using System;

namespace Prisaro.Type.Enum
{
    /// <summary>
    /// States are bits 1, 2, 4 and 8, so several combine into one value.
    /// </summary>
    public enum RatingStateEnum
    {
        POSITIVE_STORY_QUEST_TRIGGERED = (1 << 0), // Indicates if a significant positive event occurred since last reset
        REFUSED = (1 << 1), // Last event was refused
        CONFIRMED = (1 << 2), // User rated the game
        FIRST_DAILY_REWARD_TRIGGERED = (1 << 3)
    }
}
