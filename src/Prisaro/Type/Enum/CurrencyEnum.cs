namespace Prisaro.Type.Enum
{
    /// <summary>
    /// Values 0 to 2 in order; reordering changes each member's number.
    /// </summary>
    public enum CurrencyEnum
    {
        SOFT = 0,  // Tokens
        HARD,      // Golden Ticket
        REAL_MONEY // Gems
    }
}
