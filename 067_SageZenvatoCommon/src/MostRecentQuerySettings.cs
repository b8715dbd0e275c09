using Sage.DALRONO.RALNONO.Framework.DataTypes;

namespace Sage.Zenvato.Common
{
    /// <summary>
    /// NumberOfRecords is 0 until set, and no range is checked here.
    /// </summary>
    public class MostRecentQuerySettings : QuerySettings
    {
        /// <summary>
        /// The number of records to retrieve in a given query
        /// </summary>
        public int NumberOfRecords { get; set; }        
    }
}
