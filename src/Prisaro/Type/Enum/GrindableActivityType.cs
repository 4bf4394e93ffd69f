namespace Prisaro.Type.Enum
{
    /// <summary>
    /// Grindable activities are numbered from 1, so a default zero matches no member.
    /// </summary>
    public enum GrindableActivityType
    {
        CHALLENGE = 1,
        PANORAMA_POINT = 2
    }
}
