using Sage.Zenvato.DataTypes;

namespace Sage.Zenvato
{
    /// <summary>The native journal's names for the kinds of journal rows.</summary>
    public static class Journal
    {
        public static class T_Rows
        {
            /// <summary>An ordinary account row of a general journal entry.</summary>
            public const JrnlRowType gjAR = JrnlRowType.Normal;
        }
    }
}
