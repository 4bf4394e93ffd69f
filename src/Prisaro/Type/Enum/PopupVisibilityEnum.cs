/*
 * Popup kinds given single-bit values 1, 2 and 4, one bit each.
 */
using System;

namespace Prisaro.Type.Enum
{
    public enum PopupVisibilityEnum
    {
        START_POPUP   = (1 << 0),
        SUCCESS_POPUP = (1 << 1),
        FAILURE_POPUP = (1 << 2)
    }
}
