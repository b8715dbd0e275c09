namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>
    /// What a record number held for an ID stands for: a record (Valid), no record chosen (None), or an ID
    /// typed that names no record yet (Invalid, the -1 that IDToRecordNumber gives).
    /// </summary>
    public enum IDStatus
    {
        Invalid = -1,
        None = 0,
        Valid = 1,
        // The names the callers in 036, 073 and 077 use for a record number that names a record.
        Exists = Valid,
        ValidID = Valid,
        Usable = Valid,
    }

    /// <summary>Between the record numbers a record keeps of others and the IDs the user sees.</summary>
    public static partial class RecordNumberIDConverter
    {
        /// <summary>The status of a record number: above 0 a record, 0 none, below 0 an ID that names no record.</summary>
        public static IDStatus GetIDStatus(this int recordNumber)
        {
            if (recordNumber > 0)
                return IDStatus.Valid;
            return recordNumber == 0 ? IDStatus.None : IDStatus.Invalid;
        }
    }
}
