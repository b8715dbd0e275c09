/*
 * Gives fixed integer codes to Btrieve insert, update and delete operations.
 */
namespace Sage.Collaboration
{
    public enum BtrieveOperation
    {
        Insert = 2,
        Update = 3,
        Delete = 4,
        InsertEx = 5
    }
}
