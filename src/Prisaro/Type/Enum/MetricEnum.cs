using System;

namespace Prisaro.Type.Enum
{
    /// <summary>
    /// Values are implicit, 0 to 45; adding a metric anywhere but the end renumbers every later
    /// one.
    /// </summary>
    public enum MetricEnum
    {
        GROOM_OWNED_HORSES = 0,
        CURES,
        MEDIKITS_1, // Small
        MEDIKITS_2, // Medium
        MEDIKITS_3, // Large
        /// <summary>
        /// The five challenge difficulty metrics take values 5 through 9.
        /// </summary>
        CHALLENGES_DIFFICULTY_1, // Paths
        CHALLENGES_DIFFICULTY_2, // Cliffs
        CHALLENGES_DIFFICULTY_3, // Valleys
        CHALLENGES_DIFFICULTY_4, // Woods
        CHALLENGES_DIFFICULTY_5, // Hunts
        /// <summary>
        /// Competition metrics run from 10 for rookie to 13 for legendary.
        /// </summary>
        COMPETITIONS_ROOKIE,
        COMPETITIONS_INTERMEDIARY,
        COMPETITIONS_PROFESSIONAL,
        COMPETITION_LEGENDARY,
        KM, // Wandering
        JUMPS,
        STATS_WON, // Ranking
        RANDOM_EVENT,
        ITEM_SETS, // Outfits
        MAIN_QUEST, // Tall Tales
        PERSONALITY_STAMPS,
        PANORAMA_POINTS,
        PADDOCKS_VISITED, // Stables Visited
        GROOM_OTHER_HORSES,
        SEND_GIFTS,
        GAIN_HORSES, // Owned Horses
        EXTRAS, // Unused
        CHALLENGE_UNIQUE_STARS,
        COMPETITION_UNIQUE_STARS,
        ACCEPT_GIFTS,
        FACEBOOK_CONNECT,
        FACEBOOK_FRIEND, // Invite friend
        SPEED_STAT, // Speed focus
        JUMP_STAT, // Jump focus
        STAMINA_STAT, // Stamina Focus
        PERSONALITY_STAMPS_UNIQUE,
        PASSIVE_TRAINING_DURATION,
        HIDDEN_COLLECTIBLES,
        BEACH_INTEREST_POINTS, // Beach Location
        PLAIN_INTEREST_POINTS, // Plain Location
        CANYON_INTEREST_POINTS, // Canyon Location
        FOREST_INTEREST_POINTS, // Forest Location
        MOUNTAIN_INTEREST_POINTS, // Mountain Location
        PERSONALITY_STAMPS_SLOTS,
        /// <summary>
        /// Distinct from PASSIVE_TRAINING_DURATION, which is value 36; this one is 44.
        /// </summary>
        PASSIVE_TRAINING_DURATION_SECONDS, // Used as metric for achievement unlock
        GAIN_DIVINE_HORSES // Owned Divine Horses
    }
}
