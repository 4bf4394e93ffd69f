/*
 * UI background kinds; NONE is -1, so a default zero value means CHALLENGE.
 */
namespace Prisaro.Type.Enum
{
    public enum UIBackgroundEnum
    {
        NONE = -1,
        CHALLENGE = 0,
        STORY_QUEST,
        POWER_UP,
        CHALLENGE_SUCCESS,
        SMALL_POPUP,
        GIFT,
        GIFT_OPTION,
        OPTION,
        EXIT_ACTIVITY_POPUP
    }
}
