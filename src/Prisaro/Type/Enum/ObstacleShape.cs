namespace Prisaro.Type.Enum
{
    public enum ObstacleShape
    {
        /// <summary>
        /// CIRCULAR is zero, so it is the shape an unset field holds.
        /// </summary>
        CIRCULAR = 0,
        LINE = 1
    }
}
