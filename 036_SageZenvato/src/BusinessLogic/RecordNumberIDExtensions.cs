namespace Sage.Zenvato.BusinessLogic
{
    /// <summary>RecordNumberIDConverter's conversions in the form 093's employee window calls them (on the ID or number).</summary>
    public static class RecordNumberIDExtensions
    {
        public static int IDToRecordNumber<T>(this string id)
        {
            return RecordNumberIDConverter.IDToRecordNumber<T>(id);
        }

        public static string RecordNumberToID<T>(this int recordNumber, string defaultID)
        {
            return RecordNumberIDConverter.RecordNumberToID<T>(recordNumber, defaultID);
        }
    }
}
