/*
 * HTTP verbs for network requests, numbered from GET at 0 to DELETE at 3.
 */
namespace Prisaro.Type.Enum
{
    public enum NetworkRestfulVerb
    {
        GET = 0,
        POST,
        PUT,
        DELETE,
    }
}
