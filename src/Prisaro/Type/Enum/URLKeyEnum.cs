/*
 * URL keys numbered implicitly from LEGAL at 0 to the last member at 12, so inserting one shifts
 * later values.
 */
namespace Prisaro.Type.Enum
{
    public enum URLKeyEnum
    {
        LEGAL = 0,
        RATING_GOOGLE,
        RATING_APPLE,
        CUSTOMER_SUPPORT,
        FEEDBACK,
        FACEBOOK_BETA_GROUP,
        LOOKUP_GOOGLE,
        LOOKUP_APPLE,
        STORE_GOOGLE,
        STORE_APPLE,
        FACEBOOK_PAGE,
        FAQ,
        HOWRSE
    }
}
