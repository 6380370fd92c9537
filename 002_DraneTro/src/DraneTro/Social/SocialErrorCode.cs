/*
 * Kinds of social service failure: unknown, not authenticated or canceled.
 */
namespace DraneTro.Social
{
    public enum SocialErrorCode
    {
        Unknown,
        NotAuthenticated,
        Canceled,
    }
}
