/*
 * Popup text parts, indexed from TITLE at 0 to HARD_CURRENCY_TEXT at 5.
 */
namespace Prisaro.Type.Enum
{
    public enum PopupParts
    { 
        TITLE = 0,
        CONTENT_TEXT,
        CONFIRM_TEXT,
        CANCEL_TEXT,
        SOFT_CURRENCY_TEXT,
        HARD_CURRENCY_TEXT
    }
}
