using System;

namespace Sage.Zenvato.DataTypes.QueryEnums
{
    /// <summary>
    /// Sources of a bill description.
    /// </summary>
    [Serializable]
    public enum BillDescriptionSource
    {
        ///<summary>The description comes from the time/expense ticket.</summary>
        fromTicket,
        /// <summary>The description comes from the item.</summary>
        fromItem,
        // Members the callers in 050 use; their values follow the highest above.
        Item = 2,
    }
}
