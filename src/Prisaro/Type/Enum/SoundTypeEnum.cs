/*
 * Sound categories: SFX is 0 and MUSIC is 1.
 */
namespace Prisaro.Type.Enum
{
    public enum SoundTypeEnum
    {
        SFX = 0,
        MUSIC
    }
}
