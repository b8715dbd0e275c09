namespace Sage.Zenvato.DataTypes
{
    /// <summary>
    /// Members have no explicit values, so each takes its position from 0 (UP is 0, TB is 12);
    /// inserting or reordering members shifts every later value.
    /// </summary>
    public enum ModuleType
    {
        UP,
        AR,
        AP,
        PR,
        GL,
        W2,
        PW,
        IC,
        JC,
        BB,
        SP,
        EC,
        TB,
        // Members the callers in 050 use: the general ledger's module is GL (its rows are read with
        // "AcctgModule = 4"); the other's value follows the highest above.
        ModuleGL = GL,
        ZenvatoAccounting = 14,
    }
}
