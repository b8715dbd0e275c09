namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Holds the single-character keys used to lock each module. Each key must stay distinct so
    /// that one module's lock never matches another's.
    /// </summary>
    public sealed class ModuleCode
    {
        /// <summary>
        /// use this KEY to lock Accounts Receivable module
        /// </summary>
        public const char JournalLedgKey_ModAR = 'R';
        /// <summary>
        /// use this KEY to lock Accounts Payable module
        /// </summary>
        public const char JournalLedgKey_ModAP = 'P';
        /// <summary>
        /// The key used for the payroll module.
        /// </summary>
        public const char JournalLedgKey_ModPR = 'Y';
        /// <summary>
        /// use this KEY to lock General Ledger module
        /// </summary>
        public const char JournalLedgKey_ModGL = 'G';
        /// <summary>
        /// use this KEY to lock Inventory module
        /// </summary>
        public const char JournalLedgKey_ModInv = 'I';
        /// <summary>
        /// use this KEY to lock Bank Reconciliation module
        /// </summary>
        public const char JournalLedgKey_ModBkRec = 'B';
        /// <summary>
        /// A blank key that stands for no module.
        /// </summary>
        public const char JournalLedgKey_Mod_NONE = ' ';
    }
}
