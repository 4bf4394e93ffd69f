/*
 * Lists animated UI transitions, with NONE as the zero default value.
 */
namespace Prisaro.Type.Enum
{
    public enum AnimatedUIEnum
    {
        NONE = 0,

        // UI States
        TRANSITION_SCREEN = 1,
        TRANSITION_MENU_TO_MENU = 2,
        TRANSITION_INGAME_TO_MENU = 3,
    }
}
