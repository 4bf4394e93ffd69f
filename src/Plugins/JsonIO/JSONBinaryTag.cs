namespace UTNotifications
{
    // The tags type can be extended to provide support for other formats
    public enum JSONBinaryTag
    {
        /// <summary>
        /// Values start at 1, so a default zero tag matches no member.
        /// </summary>
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
