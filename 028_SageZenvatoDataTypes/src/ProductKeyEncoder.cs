/*
 * Internal contract that builds a key string from the six key field values it is given.
 */
namespace Sage.Zenvato.DataTypes
{
    interface ProductKeyEncoder
    {
        string Encode(RandomDataField randomData, UniqueField unique, CreatedField created, ReleaseField release, FlavorField flavor, ChecksumField check);
    }
}
