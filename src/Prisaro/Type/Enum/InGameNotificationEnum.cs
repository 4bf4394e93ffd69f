/*
 * In-game notification kinds numbered implicitly from NONE at 0, so inserting a member shifts
 * every later value.
 */
namespace Prisaro.Type.Enum
{
    public enum InGameNotificationEnum
    {
        NONE = 0,
        STAT,
        TRAINING_ENDED,
        ACHIEVEMENT,
        GIFT,
        HIDDEN_COLLECTIBLE,
        HIDDEN_COLLECTIBLE_STATUS,
        TRAINING_FINISHED,
        HORSE_SENT_TO_STABLE,
        CHANGE_HORSE
    }
}
