/*
 * Share subjects, numbered from NONE at 0 to PICTURE at 5.
 */
namespace Prisaro.Type.Enum
{
    public enum ShareType
    {
        NONE = 0,

        QUEST,
        CHALLENGE,
        PERSONALITY,
        COMPETITION,
        PICTURE
    }
}
