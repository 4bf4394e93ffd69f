/*
 * Names animated sequences; NONE is -1, so a default zero value means INTRO.
 */
namespace Prisaro.Type.Enum
{
    public enum AnimatedSequenceEnum
    {
        NONE = -1,
        INTRO = 0,
    }
}
