/*
 * Error response tokens: the $message and $source field names, the HTTP status codes 422
 * (Unprocessable Entity) and 429 (Too Many Requests), and a rate limit delay of 65000.
 */
namespace Sage.Zenvato.BelviVan.DataTypes
{
    public static class BelviVanWebExceptionTokens
    {
        #region Constants

        public const string MESSAGE = "$message";
        public const string SOURCE = "$source";
        public const int UNPROCESSABLE_ENTITY_CODE = 422;
        public const int RATE_LIMIT_CODE = 429;
        public const int RATE_LIMIT_DELAY = 65000;

        #endregion Constants
    }
}
