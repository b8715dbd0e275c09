/*
 * Defines token lookup on strings: a test for whether a token is present, and a find that returns
 * the string matched to it.
 */
namespace Sage.Zenvato.Common
{
    public interface ITokenDictionary
    {
        bool ContainsKey(string token);
        string Find(string token);
    }
}
