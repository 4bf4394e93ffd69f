/*
 * Image identifiers run implicitly from 0 to 3 up to CHALLENGE_SEPARATOR, then take explicit
 * values.
 */
namespace Prisaro.Type.Enum
{
    public enum UniqueImageId
    {
        LOADING_BAR = 0,
        LOADING_BAR_BACKGROUND,

        PHOTO_CAMERA_RETICLE,
        CHALLENGE_SEPARATOR,

        /// <summary>
        /// No member takes 4, 5, 9 or 10.
        /// </summary>
        TUTORIAL_MOVE_FINGER = 6,
        TUTORIAL_CAMERA_MOVE_FINGER = 7,
        TITLE_SCREEN = 8,
        TUTORIAL_FINGER = 11,
        TUTORIAL_GROOMING_FINGER = 12
    }
}
