/*
 * Outcome of an authentication attempt, with Failed as the zero default.
 */
namespace Sage.Zenvato.Domain.DataTypes
{
    public enum AuthenticationResult
    {
        Failed = 0,
        Successful,
    }
}
