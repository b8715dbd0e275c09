/*
 * Internal contract that turns a key string into a ProductKey using a FlavorProvider.
 */
namespace Sage.Zenvato.DataTypes
{
    interface ProductKeyDecoder
    {
        ProductKey Decode(string key, FlavorProvider provider);
    }
}
