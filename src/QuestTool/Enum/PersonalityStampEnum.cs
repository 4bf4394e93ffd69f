/*
 * Flags enum that gives each of its eleven stamps its own bit, from 1 up to 1024, so sets combine
 * with bitwise OR; for example SHALLOW_WATER | ICE is 9.
 */
using System;

namespace QuestTool.Enum
{
    [Flags]
    public enum PersonalityStampEnum
    {
        SHALLOW_WATER = (1 << 0),
        VERTIGO = (1 << 1),
        FIXED_SCARY_ANIMALS = (1 << 2),
        ICE = (1 << 3),
        WIND = (1 << 4),
        MAGIC_FIRE = (1 << 5),
        MIST = (1 << 6),
        MOVING_ANIMALS = (1 << 7),
        SHADOWS = (1 << 8),
        TALL_GRASS = (1 << 9),
        WATERFALL = (1 << 10)
    }
}
