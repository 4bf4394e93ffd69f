/*
 * Source kinds fall in three numbered ranges: NONE 0 to START_ITEM 13, DAILY_REWARD 101 upward,
 * and PLAYER_CREATION 151 upward.
 */
namespace Prisaro.Type.Enum
{
    public enum SourceType
    {
        NONE = 0,
        CHALLENGE,
        QUEST,
        SHOP,
        TELEPORT,
        PUZZLE_PIECE_TREASURE,
        PERSONNALITY_STAMP,
        TUTORIAL,
        COMPETITION,
        GIFT,
        HIDDEN_COLLECTIBLES,
        POWER_UP,
        DUPLICATION,
        START_ITEM,

        // Cloud Code Enum => [Starting value = 100]
        DAILY_REWARD = 101,
        SCRATCH_REWARD,
        SCRATCH_PURCHASE,
        SCRATCH_SKIP_TIMER,
        ACHIEVEMENT,
        /// <summary>
        /// No member takes 106, because counting restarts here at 107 and runs on to REWARDED_VIDEO
        /// at 120, so inserting a member in this block shifts all later values.
        /// </summary>
        CYCLIC_SHOP_REFRESH = 107,
        CYCLIC_SHOP_UNLOCK,
        CHALLENGE_SKIP_TIMER,
        COMPETITION_START,
        COMPETITION_UNLOCK,
        COMPETITION_SKIP_TIMER,
        ITEM_PURCHASE,
        TRAINING_START,
        TRAINING_SKIP_TIMER,
        TRAINER_PURCHASE,
        TRAINER_UPGRADE,
        PUZZLE_PURCHASE,
        CONSUME_PACK,
        REWARDED_VIDEO,

        // Cloud Save Enum => [Starting value = 150]
        PLAYER_CREATION = 151,
        /// <summary>
        /// The implicit values continue here, with HEALING at 152 and TIER_UPGRADE at 153.
        /// </summary>
        HEALING,
        TIER_UPGRADE
    }
}
